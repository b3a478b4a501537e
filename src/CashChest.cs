/*
 * A chest version of the cash bag. It plays particles and a closed animation when spawned, flies
 * to posToGo exactly with no scatter, plays an unlock animation on the way, and when it pops it
 * opens with a fading light before the bag's payout. It also runs the "aBagThere" check 20 after
 * Go, besides the one the bag's pop runs. Going back to the pool waits until its particles have
 * died out or a delay of 60 has passed.
 */
using UnityEngine;
using DG.Tweening;

public class CashChest : CashBag {
    tk2dSprite chestLight;
    ParticleSystem chestParticles;
    bool waitTillParticlesOver;

    override protected void Awake() {
        // Both the "light" and "sparkleWizardParticler" children must exist, or GetComponent is
        // called on null and Awake throws.
        chestLight = trans.FindChild("light").GetComponent<tk2dSprite>();
        chestParticles = trans.FindChild("sparkleWizardParticler").GetComponent<ParticleSystem>();
        base.Awake();
    }

    override protected void OnInstantiate() {
        AudioController.Play("BB3_SFX_Wizard_Chest_Open");
        // Arms the one-time particle wait in poolMe for this spawn.
        waitTillParticlesOver = true;
        chestParticles.Play();
        anim.Play("close");
        chestLight.color = new Color(0, 0, 0, 0);
        base.OnInstantiate();
    }

    override protected void PopMe() {
        // Waits 15 before popping, where the bag waits 10.
        pup.WaitToDo(PopMe2, 15, "pop", UpdatePhase.FIXED_UPDATE);
    }

    override protected void PopMe2() {
        anim.Play("open");
        chestLight.color = new Color(0, 0, 0, 1);
        pup.Tween("fadeLight", chestLight.DOSpriteColor(new Color(0, 0, 0, 0), .25f).SetDelay(.15f).SetEase(Ease.InCirc));
        base.PopMe2();
    }

    override public void Go() {
        pup.WaitToDo(() => {
            anim.Play("unlock");
        }, 38, "unlockChestBeforeBurst");

        base.transform.parent = GameHelper.instance.camera.transform;
        Vector3 pTT = posToGo;
        pTT.z = 300;
        pup.Tween("WhiteFlash", spr.DOSpriteColor(new Color(.7f, .7f, .7f, 1), .3f).SetDelay(1f - .35f)
            .SetEase(Ease.OutQuad), trans.DOScale(new Vector3(0.7f, .7f, 1), .3f).SetDelay(1f - .35f)
            .SetEase(Ease.OutQuad).OnComplete(
            PopMe));

        pup.Tween("MoveCenter", trans.DOLocalMove(pTT, .7f).SetEase(Ease.OutBack, 2.1f),
            base.transform.DORotate(new Vector3(0, 0, -360), .7f, RotateMode.FastBeyond360));

        GameMaster.allPlaysPuppet.WaitToDo(() => {
            GameMaster.caller.CancelListenEcho("aBagThere", onBagThere);
            if (!GameMaster.caller.Echo("aBagThere")) {
                GameHelper.instance.canFinish = true;
                GameMaster.caller.Call("canFinish");
            }
        }, 20);
    }

    override protected void poolMe() {
        // Only the first call starts the wait, so later calls do nothing. Pooling then comes from
        // checkParticleOver once the particles are gone, or from the 60 timeout.
        if (waitTillParticlesOver) {
            waitTillParticlesOver = false;
            chestParticles.Stop();
            pup.SetUpdate(checkParticleOver, "waitTillNoMoreParticles");
            pup.WaitToDo(pup.Pool, 60);
        }
    }

    void checkParticleOver() {
        if (!chestParticles.IsAlive()) {
            pup.Pool();
        }
    }
}
