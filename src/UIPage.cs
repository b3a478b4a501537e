using UnityEngine;

/// <summary>
/// A page of the interface: shown, it is active and its show reactions play; hidden, it is not.
/// </summary>
public class UIPage : UIItem {
    public bool isShown;

    /// <summary>
    /// A page already shown is only shown again with openAnyway.
    /// </summary>
    public virtual void Show(bool instant = false, bool openAnyway = false) {
        if (isShown && !openAnyway)
            return;
        isShown = true;
        gameObject.SetActive(true);
        React(true, instant);
    }

    /// <summary>
    /// A page already hidden stays as it is.
    /// </summary>
    public virtual void Hide(bool instant = false, bool noReaction = false) {
        if (!isShown)
            return;
        isShown = false;
        if (!noReaction)
            React(false, instant);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Sent when the page's show has played to its end: the ShowThenHide reactions end there.
    /// </summary>
    void OnShowFinished() {
        foreach (UIReaction reaction in reactions)
            if (reaction.trigger == ReactionTrigger.ShowThenHide)
                reaction.UnCall(false);
    }
}
