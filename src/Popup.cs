using DG.Tweening;
using UnityEngine;

/// <summary>
/// A number that pops up where it is spawned, rises and goes back to its pool.
/// </summary>
public class Popup : MonoBehaviour {
    public string text {
        get { return GetComponent<tk2dTextMesh>().text; }
        set { GetComponent<tk2dTextMesh>().text = value; }
    }

    void OnInstantiate() {
        Puppet pup = GetComponent<Puppet>();
        pup.Tween("rise", transform.DOLocalMoveY(transform.localPosition.y + 120, 0.8f).SetEase(Ease.OutQuad).OnComplete(pup.Pool));
    }
}
