/*
 * Tests the rewards that end a run: cash bags, a cash chest, a bomb bag, worm diamonds and a
 * cakesplosion bomb. It checks where they fly, what they pay the hero and when the run may finish.
 * Begin launches, clears recorded sounds, builds the start scene and counts canFinish broadcasts.
 * Place builds a reward object with named children and its script. RunWhile steps until the object
 * deactivates, for at most 600 steps.
 */
using UnityEngine;
using Xunit;

public class RewardTests {
    /// <summary>
    /// xUnit makes a new instance for each test, so this count starts at 0 every time.
    /// </summary>
    int finishes;

    MainChar Begin() {
        Play.Launch();
        AudioController.played.Clear();
        MainChar hero = Play.StartScene().GetComponent<MainChar>();
        GameMaster.caller.Listen("canFinish", () => finishes++);
        return hero;
    }

    // A reward as a scene holds it: sprite, animator and puppet, its children (name, component), then its script.
    static T Place<T>(params object[] children) where T : Component {
        GameObject go = new GameObject("reward", typeof(Puppet), typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
        // Children come in name and type pairs, so the array length must be even.
        for (int i = 0; i < children.Length; i += 2)
            new GameObject((string)children[i], (System.Type)children[i + 1]).transform.parent = go.transform;
        return go.AddComponent<T>();
    }

    static int RunWhile(GameObject go) {
        int i = 0;
        for (; i < 600 && go.activeSelf; i++)
            Engine.Step();
        return i;
    }

    static string LastPopup() {
        // Peek reads the popup pushed to the pool most recently, so it reflects the newest popup
        // only once that popup has gone back.
        return Pooled.GetStack("MainCharEffects/popup").Peek().GetComponent<Popup>().text;
    }

    [Fact]
    public void CashBagPopsPaysItsSumAndPoolsAndTheLastBagLetsTheRunFinish() {
        MainChar hero = Begin();
        GameObject first = Puppet.instantiate("MainCharEffects/pinataCashBag", Vector3.zero);
        first.GetComponent<CashBag>().money = 1500;
        PuppetTime time = first.GetComponent<Puppet>().time;
        // RiftFinish undoes a rift time scale of .025, setting it back to 1.
        time.localTimeScale = .025f;
        time.update2TimeScale2();
        GameMaster.caller.Call("RiftFinish");
        Assert.Equal(1, time.timeScale);
        Assert.False(GameHelper.instance.canFinish);
        Engine.Run(60);
        // After 60 steps the bag rides the camera at depth 300 with x in -100..99.
        Assert.Same(GameHelper.instance.camera.transform, first.transform.parent);
        Assert.InRange(first.transform.localPosition.x, -100, 99);
        Assert.Equal(300, first.transform.localPosition.z);
        GameObject second = Puppet.instantiate("MainCharEffects/pinataCashBag", Vector3.zero);
        second.GetComponent<CashBag>().money = 100;

        Engine.Run(55);
        Assert.False(first.activeSelf);
        Assert.Equal(1500, hero.gold);
        // Thousands are grouped with a space, so 1500 reads "1 500".
        Assert.Equal("1 500", LastPopup());
        // The run cannot finish while the second bag still flies. It finishes once, when that last
        // bag pays and money reaches 1600.
        Assert.False(GameHelper.instance.canFinish);
        Engine.Run(60);
        Assert.Equal(1600, SaveObject.Get<Progress>().money);
        Assert.True(GameHelper.instance.canFinish);
        Assert.Equal(1, finishes);
        time = second.GetComponent<Puppet>().time;
        time.localTimeScale = .5f;
        time.update2TimeScale2();
        GameMaster.caller.Call("RiftFinish");
        // RiftFinish leaves a .5 scale alone. A new spawn still sets the second bag's scale to 1
        // and blocks finishing again.
        Assert.Equal(.5f, time.timeScale);
        Puppet.instantiate("MainCharEffects/pinataCashBag", Vector3.zero);
        Assert.True(second.activeSelf);
        Assert.Equal(1, time.timeScale);
        Assert.False(GameHelper.instance.canFinish);
    }

    [Fact]
    public void CashChestLandsUnlocksOpensAndPoolsWhenItsParticlesEndOrAfter60Ticks() {
        MainChar hero = Begin();
        CashChest chest = Place<CashChest>("light", typeof(tk2dSprite), "sparkleWizardParticler", typeof(ParticleSystem));
        tk2dSprite light = chest.transform.Find("light").GetComponent<tk2dSprite>();
        ParticleSystem sparkles = chest.GetComponentInChildren<ParticleSystem>();
        tk2dSpriteAnimator anim = chest.GetComponent<tk2dSpriteAnimator>();
        // A short lifetime lets the sparkles die within the 40-step window.
        sparkles.startLifetime = .5f;
        chest.money = 50;
        chest.posToGo = new Vector2(30, 40);
        chest.SendMessage("OnInstantiate");
        // The chest starts closed with sparkles playing and its light hidden. It lands on posToGo
        // at depth 300 and unlocks within 45 steps, opens with full light by 75, and pays 50 by
        // 120.
        Assert.Equal("close", anim.CurrentClipName);
        Assert.True(sparkles.isPlaying);
        Assert.Equal(0, light.color.a);
        Engine.Run(45);
        Assert.Equal(new Vector3(30, 40, 300), chest.transform.localPosition);
        Assert.Equal("unlock", anim.CurrentClipName);
        Engine.Run(30);
        Assert.Equal("open", anim.CurrentClipName);
        Assert.Equal(1, light.color.a);
        Engine.Run(45);
        Assert.Equal(0, light.color.a);
        Assert.Equal(50, hero.gold);
        Assert.Equal("50", LastPopup());
        Assert.True(GameHelper.instance.canFinish);
        // It goes back to the pool 1 to 40 steps later, once its sparkles end.
        Assert.InRange(RunWhile(chest.gameObject), 1, 40);
        Assert.False(sparkles.IsAlive());

        // With 5-second sparkles it pools while they are still alive, and it pays another 50.
        sparkles.startLifetime = 5;
        chest.gameObject.SetActive(true);
        chest.SendMessage("OnInstantiate");
        RunWhile(chest.gameObject);
        Assert.True(sparkles.IsAlive());
        Assert.Equal(100, hero.gold);
    }

    [Fact]
    public void BombBagSendsItsBombOntoTheHeroWhoBlastsUp() {
        MainChar hero = Begin();
        BombLikeCashbag bag = Place<BombLikeCashbag>("bomb", typeof(tk2dSprite));
        Transform bomb = bag.transform.Find("bomb");
        // The blast clears doNotDie.
        hero.doNotDie = true;
        bag.timeDelay = .5f;
        bag.SendMessage("OnInstantiate");
        Engine.Run(43);
        // The bag flies to (-200, -300) at depth 300 in 43 steps. Its bomb then ends within 50 of
        // x 0, throws the hero up at vY 48 or more and leaves a firework.
        Assert.Equal(new Vector3(-200, -300, 300), bag.transform.localPosition);
        RunWhile(bag.gameObject);
        Assert.InRange(bomb.position.x, -50, 50);
        Assert.False(hero.doNotDie);
        Assert.Equal(1, finishes);
        Assert.True(hero.vY >= 48);
        Assert.NotNull(GameObject.Find("ExplosionFirework"));
    }

    [Fact]
    public void ImportantWormDiamondPaysCoinsFliesToTheHeroAndBursts() {
        MainChar hero = Begin();
        int pops = 0;
        GameMaster.caller.Listen("goldenMolePop", () => pops++);
        WormDiamond diamond = Place<WormDiamond>();
        // An important diamond protects the hero at once. It pays numDiamonds times moleCash,
        // broadcasts goldenMolePop once and counts one diamondBlast.
        diamond.isImportant = true;
        diamond.numDiamonds = 5;
        diamond.posToGo = new Vector2(300, 200);
        diamond.SendMessage("OnInstantiate");
        Assert.True(hero.doNotDie);
        RunWhile(diamond.gameObject);
        Assert.Equal(5 * GummyStats.moleCash, hero.gold);
        Assert.Equal(1, pops);
        Assert.NotNull(GameObject.Find("DiamondPart"));
        Assert.Equal(1, MissionMaster2.counts["diamondBlast"]);
        Assert.False(hero.doNotDie);
        Assert.True(GameHelper.instance.canFinish);
        // The popup reads 50 only after 9 more steps, when it is back in the pool.
        Engine.Run(9);
        Assert.Equal("50", LastPopup());
    }

    [Fact]
    public void PlainDiamondPopsOnItsOwnTimeWithoutPopupInTimeAttackPaysNothingAndBursts() {
        MainChar hero = Begin();
        SaveObject.Get<Progress>().timeAttackOpen = true;
        WormDiamond diamond = Place<WormDiamond>();
        diamond.numDiamonds = 5;
        // The hero is moved far off before the diamond spawns.
        hero.transform.position = new Vector3(0, 100000, 0);
        diamond.SendMessage("OnInstantiate");
        // At half time the scale reaches .7 by step 70 and 1 by step 100.
        diamond.time.localTimeScale = .5f;
        diamond.time.update2TimeScale2();
        Engine.Run(70);
        Assert.Equal(.7f, diamond.transform.localScale.x, 3);
        Engine.Run(30);
        Assert.Equal(1, diamond.transform.localScale.x, 3);
        // With time attack open, no popup is spawned and no gold is paid.
        Assert.Null(GameObject.Find("popup"));
        Assert.Equal(0, hero.gold);
        RunWhile(diamond.gameObject);
        Assert.False(hero.doNotDie);
        Assert.True(GameHelper.instance.canFinish);
    }

    [Fact]
    public void CakesplosionBombPopsInThenFliesToTheHeroOnTheInterface() {
        MainChar hero = Begin();
        BombForCakesplosion bomb = Place<BombForCakesplosion>();
        bomb.transform.parent = UI.camera.transform;
        bomb.transform.localPosition = new Vector3(50, 60, 0);
        bomb.SendMessage("OnInstantiate");
        // appear(10) starts the bomb at zero scale 120 to the right, at x 170; after 60 steps it
        // is back at 50 with scale .4.
        bomb.appear(10);
        Assert.Equal(Vector3.zero, bomb.transform.localScale);
        Assert.Equal(170, bomb.transform.localPosition.x);
        Engine.Run(60);
        Assert.Equal(50, bomb.transform.localPosition.x, 3);
        Assert.Equal(.4f, bomb.transform.localScale.x, 3);

        GameHelper.instance.transform.position = new Vector3(-200, 100, 0);
        hero.transform.position = new Vector3(100, 0, 0);
        // It ends at the hero's position less the GameHelper's: (100 + 200, 0 - 100) = (300,
        // -100).
        bomb.GoExplode();
        RunWhile(bomb.gameObject);
        Assert.Equal(300, bomb.transform.position.x, 2);
        Assert.Equal(-100, bomb.transform.position.y, 2);
        // The blast sets the hero's generalSpeed to 40 and plays the door-break sound.
        Assert.Equal(40, hero.generalSpeed);
        Assert.Contains("BB3_SFX_Door_Break", AudioController.played);
    }
}
