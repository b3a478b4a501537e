using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named part of the interface, known to UI by its name, with the reactions that play when it is
/// shown or hidden.
/// </summary>
public class UIItem : MonoBehaviour {
    protected List<UIReaction> reactions = new List<UIReaction>();

    void Awake() {
        UI.Register(this);
        Awake2();
    }

    protected virtual void Awake2() {
        reactions.AddRange(GetComponents<UIReaction>());
    }

    /// <summary>
    /// Calls the reactions that play on show (or, with shown false, on hide), and un-calls the
    /// two-way ones of the other way (ShowHide and ShowThenHide on hide, HideShow on show).
    /// </summary>
    protected void React(bool shown, bool instant) {
        foreach (UIReaction reaction in reactions) {
            if (reaction.PlaysOn(shown))
                reaction.Call(instant);
            else if (shown ? reaction.trigger == ReactionTrigger.HideShow : reaction.trigger == ReactionTrigger.ShowHide || reaction.trigger == ReactionTrigger.ShowThenHide)
                reaction.UnCall(instant);
        }
    }
}
