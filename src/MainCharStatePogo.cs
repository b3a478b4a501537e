/*
 * Runs the punch-glove pogo special. OnStart spawns a glove under the character, has its
 * FakeCollider checked on every update and launches the character upward. A bounce on the ground
 * or on a gummy, and a click, each open a short window through justBounced and justClicked. When
 * both windows are open, bounceMore gives a bigger boost that grows with each success.
 * DecreaseNumBounces counts down the bounces that follow a fall; after the last one, checkOnPogoVY
 * either triggers Success after three successes or quits the special while falling. OnFinish
 * cancels the named timers and tweens, pools the glove and applies a fail or success exit.
 */
using System;
using UnityEngine;
using Assets.Scripts.UI.NewGUI;
using DG.Tweening;
public class MainCharStatePogo : MainCharState
{
    /// <summary>
    /// Set by OnUpdate once vY drops below -5; DecreaseNumBounces consumes it, so a bounce counts
    /// only after a real fall.
    /// </summary>
    private bool wasGoingDown;
    /// <summary>
    /// Bounces left before checkOnPogoVY starts deciding between success and failure.
    /// </summary>
    private int numBounces = 3;
    private bool justBounced;
    private bool justClicked;
    private bool boosted;
    /// <summary>
    /// Matched click-and-bounce pairs so far; raises each bounceMore boost, and three of them allow
    /// Success.
    /// </summary>
    private int numSuccess;

    private bool success;

    private Transform punchGlove;


    /// <summary>
    /// Local y of the glove when punched out and at rest; the out position is 70 units below rest.
    /// </summary>
    private float glovePosOut;
    private float glovePosIn;
    private bool canClick;
    /// <summary>
    /// Velocity saved at a ground bounce so bounceMore can restore it; zero means nothing is saved.
    /// </summary>
    private float prevvY;
    private float prevvX;
    private FakeCollider col;

    /// <summary>
    /// Set by Success and by OnFinish; it stops DecreaseNumBounces and keeps the exit branch of
    /// OnFinish from running a second time.
    /// </summary>
    private bool alreadyFinished;

    public override void OnStart()
    {
        numSuccess = 0;
        MissionMaster2.Call("startSpecial");
        MissionMaster2.Call("inPuncheus");
        AudioController.Play("BB3_SFX_Punch_Activate");
        MainCharState.myChar.playAnim("pogo");
        MainCharState.myChar.inNormalState = false;
        canClick = true;

        punchGlove = Puppet.instantiate("enemies/PunchGlove", null).transform;
        punchGlove.parent = MainCharState.myChar.transform;
        punchGlove.localPosition = MainCharState.myChar.transform.FindChild("AnchorPunchGlove").transform.localPosition;
        col = punchGlove.GetComponent<FakeCollider>();
        col.attachedRigidbody = MainCharState.myChar.transform;


        glovePosIn = punchGlove.localPosition.y;
        glovePosOut = punchGlove.localPosition.y - 70f;

        // Keeps two thirds of the current upward speed, with 46 as the floor: vY 90 gives 59.4,
        // and vY 30 gives 46.
        MainCharState.myChar.vY = Mathf.Max(MainCharState.myChar.vY * 0.66f, 46f);

        prevvY = 0f;
        prevvX = 0f;

        success = false;

        // The glove collider is checked through this named update, which OnFinish clears by
        // setting it to null.
        MainCharState.pup.SetUpdate(() =>
        {
            col.CheckCollisions();
        }, "updateColForPogo");

        MainCharState.pup.WaitToDo(() =>
        {
            Puppet.instantiate("enemies/02_particles/pogoPartGummy", MainCharState.myChar.transform.position, null).GetComponent<EnemyVictim>().Start2(false, false, true, false);
        }, 2);

        alreadyFinished = false;

        base.OnStart();

        // 70 matches the resting glove; a punch tweens this to 190, and GloveBackIn returns it to
        // 70.
        MainCharState.myChar.groundHeightMod = 70f;

        // The tutorial popup and star fire once only, and only while the barrel is locked, because
        // FirstPogoHit is recorded before they are scheduled.
        if (!SaveObject.Get<Progress>().isBarrelUnlocked && !GameMaster.playerStats.specialEvents.Contains(SpecialEvent.FirstPogoHit))
        {
            GameMaster.playerStats.specialEvents.Add(SpecialEvent.FirstPogoHit);

            MainCharState.pup.WaitToDo(() =>
            {
                UI.GetPage("pop_tutoPunchGlove").Show(false, false);
            }, 15);

            MainCharState.pup.WaitToDo(() =>
            {
                myChar.GetStar("FirstPogoHit");
            }, 20);
        }

    }

    private void updateCol()
    {
        col.CheckCollisions();
    }

    public override void OnClick()
    {
        // canClick stays closed for 30 units after a punch, but justClicked stays open for only 4,
        // so a click pairs with a bounce only inside that short window.
        if (canClick)
        {
            AudioController.Play("BB3_SFX_Punch_Punch");

            // The glove punches out with an elastic ease and GloveBackIn retracts it when done;
            // both tweens share the punchNow name, so OnFinish can cancel them.
            MainCharState.pup.Tween("punchNow", new Tween[]{punchGlove.DOLocalMoveY(glovePosOut, 0.4f).SetEase(Ease.OutElastic, 1f)
                .OnComplete(GloveBackIn), DOTween.To(()=>{return MainCharState.myChar.groundHeightMod;}, x=>{MainCharState.myChar.groundHeightMod = x;}, 190f, 0.1f)});

            justClicked = true;
            canClick = false;
            MainCharState.pup.WaitToDo(() =>
            {
                justClicked = false;
            }, 4, "checkIfClickedAndBouncedClick");
            MainCharState.pup.WaitToDo(() =>
            {
                canClick = true;
            }, 30, "canClickPogo");
            OnClickOrBounce();
        }
    }

    private void GloveBackIn()
    {
        MainCharState.pup.Tween("punchNow", new Tween[] {punchGlove.DOLocalMoveY(glovePosIn, 0.1f).SetEase(Ease.InSine),
            DOTween.To(()=>{return MainCharState.myChar.groundHeightMod;}, x=>{MainCharState.myChar.groundHeightMod = x;}, 70f, 0.2f)});
    }

    /// <summary>
    /// Called by both click and bounce: if the other window is already open, the boost fires at
    /// once; otherwise a limited update keeps checking with a count of 4.
    /// </summary>
    private void OnClickOrBounce()
    {
        if (checkIfClickedAndBounced())
        {
            bounceMore();
        }
        else
        {
            MainCharState.pup.SetLimitedUpdate(checkIfClickedAndBouncedUpdate, "checkClickBounce", 4);
        }
    }

    private void checkIfClickedAndBouncedUpdate()
    {
        if (checkIfClickedAndBounced())
        {
            bounceMore();
        }
    }

    private void bounceMore()
    {
        // boosted blocks a second boost until DecreaseNumBounces clears it after a fall.
        if (boosted)
        {
            return;
        }

        MainCharState.pup.WaitToDo(DecreaseNumBounces, 1, "decreaseNumBounce");

        // Restores the velocity saved at the ground bounce, undoing its small landing boost, so
        // the big boost starts from the fall speed.
        if (prevvY != 0f)
        {
            MainCharState.myChar.vY = prevvY;
            MainCharState.myChar.generalSpeed = prevvX;
            prevvY = prevvX = 0f;
        }

        // Adds 15% of pogoVertical per success: 0.75x with no successes, 0.90x with one and 1.05x
        // with two.
        float power = GummyStats.pogoVertical * (0.75f + numSuccess * 0.15f);

        this.receiveVerticalBoost(power, UnityEngine.Random.Range(34, 37), true, true, 0f);
        MainCharState.myChar.ZoomTo(0.9f, 0.55f, 1.2f, Ease.OutQuad);

        // With one success this is 1.0 x 0.33, so one third of pogoHorizontal; numSuccess goes up
        // only after this value is set.
        power = GummyStats.pogoHorizontal  * (0.9f + numSuccess * 0.1f) * 0.33f;

        boosted = true;

        MissionMaster2.Call("puncheusPilotHit");
        if(MainCharState.myChar.y > -100f)
        {
            MissionMaster2.Call("puncheusPilotHitHigh");
        }
        numSuccess++;

        justBounced = false;

        receiveHorizontalBoost(power, 0.75f, false);
        MainCharState.myChar.midExplosion();
        // Clears the checkClickBounce polling so the same click-and-bounce pair cannot boost
        // twice.
        MainCharState.pup.SetLimitedUpdate(null, "checkClickBounce", 0);
        MainCharState.myChar.EndBounce();
    }


    private bool checkIfClickedAndBounced()
    {
        return justClicked && justBounced;
    }

    public override void OnLand()
    {
        this.BounceOnSomething();
    }

    /// <summary>
    /// Runs 1 unit after a boost and 5 after a ground bounce. Only a bounce that followed a fall
    /// uses up a bounce and clears boosted. Any saved velocity is dropped either way.
    /// </summary>
    private void DecreaseNumBounces()
    {
        if (alreadyFinished)
        {
            return;
        }

        if (wasGoingDown)
        {
            wasGoingDown = false;

            // On the third counted bounce numBounces reaches 0, and checkOnPogoVY then runs on
            // every update.
            if (--numBounces <= 0)
            {
                MainCharState.pup.SetUpdate(checkOnPogoVY, "onCheckOnPogoVY");
            }
            boosted = false;
        }

        prevvY = prevvX = 0f;

    }

    private void checkOnPogoVY()
    {
        // With three successes it waits until the rise nearly stops (vY at most 4), then explodes
        // and calls Success 17 units later; with fewer, falling past -12 quits the special.
        if (numSuccess >= 3)
        {
            if (MainCharState.myChar.vY <= 4f)
            {
                MainCharState.pup.CancelUpdate("onCheckOnPogoVY");
                success = true;

                MainChar.instance.FocusOnBurrito(1f, 0.2f);

                MainCharState.pup.WaitToDo(() =>
                {
                    MainCharState.myChar.bigExplosion();
                    Success();
                }, 17, "success2");
            }
        }
        else
        {
            if (MainCharState.myChar.vY <= -12f)
            {
                MainCharState.myChar.midExplosion();
                MainCharState.myChar.QuitSpecial();
            }
        }
    }

    /// <summary>
    /// Success exit: a forced boost of two thirds of pogoVertical and one third of pogoHorizontal,
    /// then the special is quit and the glow effects are undone.
    /// </summary>
    public override void Success()
    {
        base.Success();
        MissionMaster2.Call("puncheusPilotSuccess");
        receiveVerticalBoost(GummyStats.pogoVertical * 0.66f, UnityEngine.Random.Range(22, 25), false, true, 0f);
        receiveHorizontalBoost(GummyStats.pogoHorizontal * 0.33f, 0.5f, true);
        GameHelper.instance.spawnParticles(MainCharState.myChar, "enemies/02_particles/PogoPartExplode", -15, -75, 0f, 0f, false, 0f);

        alreadyFinished = true;
        MainCharState.myChar.QuitSpecial();
        MainCharState.myChar.UnFocusOnBurrito(0.8f, 0.55f, 1.2f);
        MainCharState.myChar.activateBoucaneAfterBurn();
        if (SaveObject.Get<Progress>().timeAttackOpen)
        {
            MainCharState.myChar.ReceiveTimeAttack(default(Vector3));
        }
    }

    public override void OnLandOnGummy(BasicEnemy enem)
    {
        // A gummy landing counts as a bounce only when no bounce window is open, and it skips the
        // landing boost and the bounce countdown.
        if (!justBounced)
        {
            BounceOnSomething(false);
        }
    }

    private void BounceOnSomething(bool isGround = true)
    {
        MainCharState.myChar.stopVerticalFor(-1);

        justBounced = true;
        OnClickOrBounce();

        if (isGround)
        {
            AudioController.Play("groundImpact");

            // Velocity is saved before the small landing boost, so bounceMore can restore it if
            // the click comes in time.
            prevvY = MainCharState.myChar.vY;
            prevvX = MainCharState.myChar.generalSpeed;
            receiveHorizontalBoost(GummyStats.pogoHorizontal * 0.1f, 0.5f, false);
            receiveVerticalBoost(GummyStats.pogoVertical * 0.25f, UnityEngine.Random.Range(26, 30), false, true, 0f);

            MainCharState.pup.WaitToDo(DecreaseNumBounces, 5, "decreaseNumBounce");
        }
       

        MainCharState.pup.WaitToDo(() =>
        {
            justBounced = false;
        }, 4, "checkIfClickedAndBouncedBounce");
    }

    public override void OnUpdate()
    {
        MainCharState.myChar.updateGravity();

        // Adds a 0.5 pull per update on top of updateGravity; once vY passes -5, the next bounce
        // counts toward numBounces.
        MainCharState.myChar.vY -= 0.5f;
        if (MainCharState.myChar.vY < -5f)
        {
            wasGoingDown = true;
        }
    }

    public override void BounceOnGround()
    {
        MainCharState.myChar.CalculateReboundOnGround();
        receiveHorizontalBoost(GummyStats.pogoHorizontal, 0.5f, false);
    }

    public override void OnFinish()
    {
        MissionMaster2.Call("specialFinished");
        MissionMaster2.Call("outPuncheus");

        // A boost that is still counted has its upward speed cut by a quarter.
        if (boosted)
        {
            boosted = false;
            MainCharState.myChar.vY *= 0.75f;
        }

        MainCharState.pup.CancelWaitToDo("checkIfClickedAndBouncedBounce");
        MainCharState.pup.CancelWaitToDo("decreaseNumBounce");
        MainCharState.pup.CancelWaitToDo("bounceLittleMore");
        MainCharState.pup.CancelUpdate("onCheckOnPogoVY");
        MainCharState.pup.CancelTween("punchNow");
        MainCharState.pup.CancelWaitToDo("success2");
        MainCharState.pup.CancelWaitToDo("decreaseNumBounce");

        // A null update on this name stops the glove collision checks begun in OnStart before the
        // glove is pooled.
        MainCharState.pup.SetUpdate(null, "updateColForPogo");
        punchGlove.GetComponent<Puppet>().Pool();
        MainCharState.myChar.groundHeightMod = 0f;

        base.OnFinish();

        StopControlFor(10);

        // The cleanup above runs on every finish, but the fail or success exit below runs only
        // once.
        if (alreadyFinished)
        {
            return;
        }
        alreadyFinished = true;

        if (!success)
        {
            AudioController.Play("groundImpact");

            // Failure exit: a small forced upward boost of 0.22 pogoVertical with a bounce floor
            // of 7 to 9.
            receiveVerticalBoost(GummyStats.pogoVertical * 0.22f, UnityEngine.Random.Range(7, 10), false, true, 0f);

            GameHelper.instance.spawnParticles(MainCharState.myChar, "enemies/02_particles/PogoPartFail", 0, -75f, -20f, 5f);
        }
        else
        {
            Success();
        }
    }

    public override void receiveHorizontalBoost(float horizontalBoost, float strugglHelpPercent = 0.5f, bool forceBoost=false)
	{
        // Zero or negative pushes are dropped.
        if (horizontalBoost > 0)
        {
            base.receiveHorizontalBoost(horizontalBoost, strugglHelpPercent, forceBoost);
		}
	}
    public override void receiveVerticalBoost(float boost, float minBounce=18, bool isBigBoost=false, bool forceBoost=false, float bounceAbsorb=0)
	{
        // Upward boosts apply only while rising unless forced, and this state's own calls pass
        // forceBoost true.
        if (MainCharState.myChar.vY > 0 || forceBoost)
        {
            base.receiveVerticalBoost(boost, minBounce, isBigBoost, forceBoost, bounceAbsorb);
		}
	}

    public override bool IsAnimOk(string anim)
    {
        // Only the exact pogo animation is allowed.
        return anim == "pogo";
    }

    public override void OnDoor()
    {
        MainCharState.myChar.midExplosion();
        MainCharState.myChar.activateBoucaneAfterBurn();

        // The door boosts go to myChar directly, so this state's boost filters do not apply to
        // them.
        MainCharState.myChar.receiveVerticalBoost(GummyStats.pogoVertical * 0.33f, UnityEngine.Random.Range(22, 25), false, true, 0f);
        MainCharState.myChar.receiveHorizontalBoost(GummyStats.pogoHorizontal * 0.33f, 0.5f, true);
        
        base.OnDoor();
    }

}
