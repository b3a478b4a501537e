using DG.Tweening;
using UnityEngine;

/// <summary>
/// The pinata being hit: each hit shakes it, the bust opens the prizes and offers to continue.
/// </summary>
public class PinataPage : UIPage {
    public static bool isSuper;

    public void HitPinata() {
        AudioController.Play("PinataShake");
        transform.localScale = new Vector3(1.1f, 1.1f, 1);
        transform.DOScale(Vector3.one, 0.1f);
    }

    public void PinataBusted() {
        AudioController.Play("PinataBust");
        FPI.inst.loto.FinishPinata();
        UI.GetButton("pinataContinue").gameObject.SetActive(true);
    }
}
