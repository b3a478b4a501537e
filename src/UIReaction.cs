using DG.Tweening;
using UnityEngine;

/// <summary>
/// When a reaction plays: on show, on hide, on show and undone on hide, the other way round, or on
/// show and undone once the show has finished.
/// </summary>
public enum ReactionTrigger {
  Show,
  Hide,
  ShowHide,
  HideShow,
  ShowThenHide
}

/// <summary>
/// Something an interface item does when it is shown or hidden. With interrupt, a new call kills
/// the tween the last one left running. Only a called reaction is un-called, once.
/// </summary>
public class UIReaction : MonoBehaviour {
    public ReactionTrigger trigger = ReactionTrigger.ShowHide;
    public bool interrupt = true;
    protected UIItem myItem;
    protected Tween tween;
    bool called;

    protected virtual void Awake() {
        myItem = GetComponent<UIItem>();
    }

    public bool PlaysOn(bool shown) {
        if (shown)
            return trigger == ReactionTrigger.Show || trigger == ReactionTrigger.ShowHide || trigger == ReactionTrigger.ShowThenHide;
        return trigger == ReactionTrigger.Hide || trigger == ReactionTrigger.HideShow;
    }

    public void Call(bool instant) {
        called = true;
        OnCalled(instant);
    }

    public void UnCall(bool instant) {
        if (!called)
            return;
        called = false;
        OnUnCalled(instant);
    }

    protected virtual void OnCalled(bool instant, bool onlyFetchTweens = false) {
        if (interrupt && tween != null)
            tween.Kill();
    }

    /// <summary>
    /// Undone: the tween it left running stops.
    /// </summary>
    protected virtual void OnUnCalled(bool instant) {
        if (tween != null)
            tween.Kill();
    }
}
