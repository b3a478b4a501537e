/*
 * Flies a money bag, spinning, to a random spot near posToGo under the camera, then flashes and
 * shrinks. When that finishes it pops, pays its money to the main character in parts and scales
 * away into the pool. While a bag is live it answers the "aBagThere" echo and keeps
 * GameHelper.canFinish false. After a delay of 40 following the pop, it stops answering, and if no
 * other bag answers, finishing is enabled again and "canFinish" is called.
 */
using UnityEngine;
using DG.Tweening;

public class CashBag : BasicSimpleEntity {
    public float money;
    public Vector2 posToGo;
    /// <summary>
    /// Countdown for the payout loop in PopMe2: a payment fires when it reaches zero, then it is
    /// reset to 3.
    /// </summary>
    int numSkip;

    override protected void OnInstantiate() {
        base.OnInstantiate();
        trans.localScale = Vector3.one;
        spr.color = new Color(0, 0, 0, 1);
        Go();
        // Holds finishing back; the echo listener lets the pop path and other code ask whether any
        // bag is still live.
        GameHelper.instance.canFinish = false;
        GameMaster.caller.ListenEcho("aBagThere", onBagThere);
        GameMaster.caller.Listen("RiftFinish", OnRiftFinish);
    }

    void OnRiftFinish() {
        time.FinishTimeScale();
    }

    protected bool onBagThere() {
        return true;
    }

    virtual protected void PopMe() {
        pup.WaitToDo(PopMe2, 10, "pop", UpdatePhase.FIXED_UPDATE);
    }

    virtual protected void PopMe2() {
        AudioController.Play("BB3_SFX_Cash_Bag");
        GameObject popup = Puppet.instantiate("MainCharEffects/popup", base.transform.position + new Vector3(0, 0, -100), null);
        popup.transform.parent = base.transform.parent;
        popup.GetComponent<Popup>().text = UI.spacify((int)(money));
        numSkip = 0;
        spr.color = new Color(0, 0, 0, 1);
        pup.SetLimitedUpdate(() => {
            // Starting from 0, the post-decrement pays on the first pass and then on every fourth
            // pass (3, 2 and 1 skip, 0 pays).
            if (numSkip-- <= 0) {
                numSkip = 3;
                base.transform.localScale = new Vector3(1.4f, 1.4f, 1);
                pup.Tween("pop", base.transform.DOScale(new Vector3(1, 1, 1), .1f));
                MainChar.instance.receiveGolds(money*.1f, base.transform);
            }
        }, "updateMeMoney", 15);

        pup.WaitToDo(() => {
            // The last share: 60% of money, paid on top of the 10% payouts from the loop above.
            MainChar.instance.receiveGolds(money*.6f, base.transform);
            pup.Tween("ScaleDown",trans.DOScale(new Vector3(0, 0, 0), .25f).SetEase(Ease.InBack, 5f).SetDelay(.2f)
                .OnComplete(() => {
                    poolMe();
            }));
        }, 15);

        GameMaster.allPlaysPuppet.WaitToDo(() => {
            // The listener is removed before asking, so the Echo only hears other live bags.
            GameMaster.caller.CancelListenEcho("aBagThere", onBagThere);
            if (!GameMaster.caller.Echo("aBagThere")) {
                GameHelper.instance.canFinish = true;
                GameMaster.caller.Call("canFinish");
            }
        }, 40);
    }

    virtual protected void poolMe() {
        pup.Pool();
    }

    /// <summary>
    /// Drops the RiftFinish listener added in OnInstantiate, so a pooled bag no longer reacts to
    /// it.
    /// </summary>
    void OnPool() {
        GameMaster.caller.CancelListen("RiftFinish", OnRiftFinish);
    }

    virtual public void Go() {
        base.transform.parent = GameHelper.instance.camera.transform;
        Vector3 pTT = posToGo;
        // Scatters the target by up to 100 units on each axis, with z fixed at 300 in the camera's
        // local space.
        pTT.x += Random.Range(-100, 100);
        pTT.y += Random.Range(-100, 100);
        pTT.z = 300;
        // The flash and shrink start at 0.65 s, just before the 0.7 s move ends, and when they
        // complete they trigger PopMe.
        pup.Tween("WhiteFlash", spr.DOSpriteColor(new Color(.7f, .7f, .7f, 1), .3f).SetDelay(1f-.35f)
            .SetEase(Ease.OutQuad), trans.DOScale(new Vector3(0.7f, .7f, 1), .3f).SetDelay(1f - .35f)
            .SetEase(Ease.OutQuad).OnComplete(
            PopMe));

        pup.Tween("MoveCenter",trans.DOLocalMove(pTT, .7f).SetEase(Ease.OutBack,2.1f),
            base.transform.DORotate(new Vector3(0, 0, -360), .7f, RotateMode.FastBeyond360));
    }
}
