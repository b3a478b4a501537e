/*
 * Places a character 550 left of the main character, offset in depth by ind, and slides it over
 * one second to 300 × ind right of the main character, so ind 2 ends 600 to the right. On arrival
 * it switches from the slide animation to the ground one.
 */
using UnityEngine;
using DG.Tweening;

public class CharForEnding : MonoBehaviour {
    tk2dSpriteAnimator anim;
    Puppet pup;

    public void InstantiateMe(int ind) {
        pup = GetComponent<Puppet>();
        anim = GetComponent<tk2dSpriteAnimator>();
        Vector3 pt = MainChar.instance.transform.position;
        pt.z += ind;
        pt.x -= 550;
        transform.position = pt;

        anim.Play("finishOnGroundSlide");
        pup.Tween("move", transform.DOMoveX(MainChar.instance.transform.position.x+ 300 * ind,1,false).SetEase(Ease.OutQuad)
            .OnComplete(()=> {
        anim.Play("finishOnGround");
            }));
    }
}
