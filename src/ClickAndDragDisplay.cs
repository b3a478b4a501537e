/*
 * Loops a hint motion. X swings to -200 and back, while Y drops to 0 and rises to 50 on its own
 * loop. X starts 6 later, so the two loops stay out of phase. All tweens run on the parent's
 * Puppet, which must exist.
 */
using UnityEngine;
using DG.Tweening;

public class ClickAndDragDisplay : MonoBehaviour {
    void Awake() {
        transform.parent.GetComponent<Puppet>().WaitToDo(() => {
            LoopX();
        },6);
        LoopY();
    }

    void LoopX() {
        transform.parent.GetComponent<Puppet>().Tween("tweenX", transform.DOLocalMoveX(-200, .6f).SetDelay(.1f).SetEase(Ease.InOutQuad),
                transform.DOLocalMoveX(0, .3f).SetDelay(.9f).SetEase(Ease.InOutQuad).
                OnComplete(LoopX));
    }

    void LoopY() {
        transform.parent.GetComponent<Puppet>().Tween("tweenY", transform.DOLocalMoveY(0, .2f).SetEase(Ease.OutQuad),
        transform.DOLocalMoveY(50, .35f).SetDelay(.85f).SetEase(Ease.InOutQuad).
            OnComplete(LoopY));
    }
}
