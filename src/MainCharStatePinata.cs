/*
 * Runs the character's pinata special state. On start it attaches a particle effect, plays the
 * suplex animation, lifts the character to at least 55 upward speed and makes it immune. While the
 * state is active it filters incoming boosts, adds its own extra gravity and quits the special on
 * landing. On finish it pools the particle object, gives a forced upward and forward boost and may
 * spawn a cashbag. Immunity is switched off only after a delay.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class MainCharStatePinata : MainCharState
{
    private ParticleSystem pinataParticles;
    private GameObject pinataParticleGO;
    private bool floorComingUp;
    
    public MainCharStatePinata()
    {
    }

    public override void OnStart()
    {
        base.OnStart();
        AudioController.Play("BB3_SFX_Piniata_Activate");
        floorComingUp = false;
        MainCharState.myChar.inNormalState = false;
        MainCharState.myChar.stomping = false;
        pinataParticleGO = Puppet.instantiate("enemies/99_misc/pinataParticlerSuplex", null);
        pinataParticleGO.transform.parent = MainCharState.myChar.transform;
        pinataParticleGO.transform.localPosition = new Vector3(0f, 0f, 150f);
        pinataParticleGO.SetActive(true);
        pinataParticles = pinataParticleGO.GetComponent<ParticleSystem>();
        pinataParticles.Play();

        // The sp flag on the saved KongStats picks the super variant of the suplex animation.
        if (SaveObject.Get<KongStats>().sp)
        {
            MainCharState.myChar.playAnim("pinataSuplexSuper");
        }
        else
        {
            MainCharState.myChar.playAnim("pinataSuplex");
        }
        MainCharState.myChar.stopVerticalFor(1);
        // Max keeps a stronger upward speed that is already there: vY 70 stays 70, while vY 10
        // becomes 55.
        MainCharState.myChar.vY = Mathf.Max(MainCharState.myChar.vY, 55f);
        GameHelper.instance.spawnParticles(MainCharState.myChar, "enemies/02_particles/PinataParticleGrab");
        MainCharState.myChar.immune = true;
        
    }

    public override void OnDoor()
    {
    }

    public override void OnClick()
    {
    }

    /// <summary>
    /// Only forced vertical boosts get through, so bounces from other sources cannot change the
    /// arc; OnFinish passes forceBoost true to get its own boost applied.
    /// </summary>
    public override void receiveVerticalBoost(float boost, float minBounce = 18, bool isBigBoost = false, bool forceBoost = false, float bounceAbsorb = 0)
    {
        if (forceBoost)
        {
            base.receiveVerticalBoost(boost, minBounce, isBigBoost, forceBoost, bounceAbsorb);
        }
    }

    public override void receiveHorizontalBoost(float horizontalBoost, float strugglHelpPercent = 0.5f, bool forceBoost = false)
    {
        // Pushes of 5 or less are dropped unless forced: a push of 4 is ignored and a push of 6
        // applies.
        if (horizontalBoost > 5f || forceBoost)
        {
            base.receiveHorizontalBoost(horizontalBoost, strugglHelpPercent, forceBoost);
        }
    }

    public override void OnFinish()
    {
        pinataParticleGO.SetActive(false);
        pinataParticleGO.GetComponent<Puppet>().Pool();
        MainCharState.myChar.midExplosion();
        MainCharState.myChar.vY *= 0.5f;
        MainCharState.myChar.ZoomTo(0.75f, 0.55f, 1.2f, Ease.OutQuad);
        this.receiveVerticalBoost(20f, 18f, true, true, 0f);
        this.receiveHorizontalBoost(15f, 0.75f, true);
        // The cashbag is spawned only when Echo for alreadyPinata returns false.
        if (!GameMaster.caller.Echo("alreadyPinata"))
        {
            MainChar.instance.SpawnPinataLikeCashbag(MainCharState.myChar.transform.position);
        }
        base.OnFinish();
        MainCharState.myChar.GetComponent<Renderer>().enabled = true;
        MainCharState.pup.WaitToDo(() =>
        {
            pinataParticleGO.SetActive(false);
            pinataParticleGO.GetComponent<Puppet>().Pool();
        }, 5);
        MainCharState.pup.WaitToDo(() =>
        {
            // The immunity set in OnStart lasts 5 more WaitToDo units after the state ends.
            MainCharState.myChar.immune = false;
        }, 5);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Falling speed grows by 0.75 per update, but rising speed drops by only 0.33, so the
        // climb lasts longer than the drop.
        if (MainCharState.myChar.vY < 0f)
        {
            MainCharState.myChar.vY -= 0.75f;
        }
        else
        {
            MainCharState.myChar.vY -= 0.33f;
        }
    }

    public override bool IsAnimOk(string anim)
    {
        // Any animation name containing pinataSuplex is accepted, which covers both the normal and
        // the super variant.
        return anim.Contains("pinataSuplex");
    }

    public override void BounceOnGround()
    {
        MainCharState.myChar.QuitSpecial();
    }

    /// <summary>
    /// Landing is routed to BounceOnGround, so touching the ground quits the special.
    /// </summary>
    public override void OnLand()
    {
        BounceOnGround();
    }

    public override void OnLandOnGummy(BasicEnemy enem)
    {
    }
}
