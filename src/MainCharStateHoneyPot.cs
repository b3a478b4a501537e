using UnityEngine;

/// <summary>
/// Stuck in a honey pot: the hero hardly moves until five taps free him.
/// </summary>
public class MainCharStateHoneyPot : MainCharState {
    int tapsLeft;

    public override void OnStart() {
        base.OnStart();
        tapsLeft = 5;
        myChar.inNormalState = false;
        myChar.vY = 0;
        myChar.playAnim("honeyPot");
    }

    public override void OnUpdate() {
        myChar.vY *= 0.5f;
    }

    public override void OnClick() {
        if (--tapsLeft <= 0)
            myChar.QuitSpecial();
    }
}
