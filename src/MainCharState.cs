using UnityEngine;

/// <summary>
/// What the hero does in a state; this base is the normal state, and the specials override it. A
/// state change finishes the old state and starts the new one.
/// </summary>
public class MainCharState {
    public static MainChar myChar;
    public static Puppet pup;

    public virtual void OnStart() {
        myChar.stomping = false;
    }

    public virtual void OnFinish() {
        myChar.inNormalState = true;
    }

    public virtual void OnUpdate() {
        myChar.updateGravity();
    }

    /// <summary>
    /// A tap stomps down while stomps are left.
    /// </summary>
    public virtual void OnClick() {
        if (myChar.stomps <= 0)
            return;
        myChar.stomps--;
        myChar.stomping = true;
        myChar.vY = Mathf.Min(myChar.vY, -40);
    }

    public virtual void OnDoor() {
        AudioController.Play("BB3_SFX_Door_Break");
    }

    public virtual void OnLand() {
        BounceOnGround();
    }

    public virtual void BounceOnGround() {
        myChar.EndBounce();
        myChar.CalculateReboundOnGround();
    }

    public virtual void OnLandOnGummy(BasicEnemy enem) {
        receiveVerticalBoost(20, 18, false, true);
    }

    /// <summary>
    /// Upward speed: what is left of the rise after bounceAbsorb, plus the boost, at least minBounce.
    /// </summary>
    public virtual void receiveVerticalBoost(float boost, float minBounce = 18, bool isBigBoost = false, bool forceBoost = false, float bounceAbsorb = 0) {
        myChar.vY = Mathf.Max(Mathf.Max(myChar.vY, 0) * (1 - bounceAbsorb) + boost, minBounce);
    }

    public virtual void receiveHorizontalBoost(float horizontalBoost, float strugglHelpPercent = 0.5f, bool forceBoost = false) {
        myChar.generalSpeed += horizontalBoost;
    }

    public virtual bool IsAnimOk(string anim) {
        return true;
    }

    public virtual void Success() {
        MissionMaster2.Call("specialSuccess");
    }

    /// <summary>
    /// The player's taps do nothing for ticks updates.
    /// </summary>
    public void StopControlFor(int ticks) {
        myChar.canControl = false;
        pup.WaitToDo(() => { myChar.canControl = true; }, ticks, "stopControl");
    }
}
