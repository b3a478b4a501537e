/*
 * Drives the hero and the objects that meet him frame by frame: the pogo punch glove, the pinata
 * grab, fireworks, the fairy, the chili bomb and the fuel helper. Shared helpers build the start
 * scene and add a renderer and a punch-glove anchor to the hero. They land him by stepping until
 * his vertical speed turns from falling to rising, and tap by releasing the mouse button for one
 * step. Other objects are spawned the way a scene does it, with OnInstantiate sent after
 * placement. Assertions read speeds, states, found effect objects, sound logs and the game state
 * PuppetMaster reports.
 */
using UnityEngine;
using Xunit;

public class HeroTests {
    // The start scene's hero with the anchor of his punch glove.
    static MainChar Hero() {
        Play.Launch();
        GameObject hero = Play.StartScene();
        hero.AddComponent<Renderer>();
        Transform anchor = new GameObject("AnchorPunchGlove").transform;
        anchor.parent = hero.transform;
        // The glove is asserted to take this offset as its local position.
        anchor.localPosition = new Vector3(10, -40, 0);
        return hero.GetComponent<MainChar>();
    }

    /// <summary>
    /// The cast to Vector2 drops z, so only the distance on screen counts.
    /// </summary>
    static float Xy(Component a, Component b) { return ((Vector2)(a.transform.position - b.transform.position)).magnitude; }

    /// <summary>
    /// Records vY before each step and stops at the first step where it was negative before and
    /// positive after, that is, at a bounce. A hero who is already rising is stepped through his
    /// whole arc first, and a hero who never bounces keeps the loop running.
    /// </summary>
    static void Land(MainChar hero) {
        float vY;
        do { vY = hero.vY; Engine.Step(); } while (vY >= 0 || hero.vY <= 0);
    }

    /// <summary>
    /// Releasing button 0 followed by one step counts as a tap.
    /// </summary>
    static void Tap() { Input.ReleaseMouseButton(0); Engine.Step(); }

    [Fact]
    public void PunchGloveGrowsBoostsAndSucceeds() {
        MainChar hero = Hero();
        // Time attack is opened so the successful glove can be counted in timeAttackBonuses.
        SaveObject.Get<Progress>().timeAttackOpen = true;
        hero.ChangeState(new MainCharStatePogo());
        Transform glove = hero.transform.Find("PunchGlove");
        // Entering pogo places the glove on the anchor and sets vY to 46.
        Assert.Equal(new Vector3(10, -40, 0), glove.localPosition);
        Assert.Equal(46, hero.vY);
        // A tap right after a landing must give at least 32.5 upward.
        Land(hero);
        Tap();
        Assert.True(hero.vY >= 32.5f);
        while (hero.y > 200 || hero.vY > 0) Engine.Step();
        // The hero is stepped until he is back below 200 and falling. The button is released again
        // before the next landing, which must then exceed 40.
        Input.ReleaseMouseButton(0);
        Land(hero);
        Assert.True(hero.vY > 40);
        Land(hero);
        // The third timed tap is asserted to give exactly 40.5.
        Tap();
        Assert.Equal(40.5f, hero.vY);
        while (hero.vY > 4) Engine.Step();
        // The pogo state must last 17 more frames after vY first drops to 4 or less, and switch to
        // the base state on the next one.
        Engine.Run(17);
        Assert.IsType<MainCharStatePogo>(hero.currentState);
        Engine.Step();
        Assert.IsType<MainCharState>(hero.currentState);
        // Success counts one time-attack bonus, spawns the explode effect, hides the glove, shows
        // the glove tutorial and records the FirstPogoHit star.
        Assert.Equal(1, hero.timeAttackBonuses);
        Assert.NotNull(GameObject.Find("PogoPartExplode"));
        Assert.False(glove.gameObject.activeSelf);
        Assert.True(UI.GetPage("pop_tutoPunchGlove").isShown);
        Assert.Contains("FirstPogoHit", SaveObject.Get<Progress>().stars);
    }

    [Fact]
    public void PunchGloveFailsWithoutThreeSuccesses() {
        MainChar hero = Hero();
        SaveObject.Get<Progress>().isBarrelUnlocked = true;
        hero.ChangeState(new MainCharStatePogo());
        Land(hero);
        // A tap five frames after the landing is late: vY drops by exactly 1.5 instead of rising.
        Engine.Run(5);
        float vY = hero.vY;
        Tap();
        Assert.Equal(vY - 1.5f, hero.vY);
        Land(hero);
        Land(hero);
        while (hero.vY > -12) Engine.Step();
        Assert.IsType<MainCharStatePogo>(hero.currentState);
        Engine.Step();
        Assert.IsType<MainCharState>(hero.currentState);
        Assert.NotNull(GameObject.Find("PogoPartFail"));
        Assert.False(UI.GetPage("pop_tutoPunchGlove").isShown);
    }

    [Fact]
    public void GrabLiftsTheHeroUntilLanding() {
        MainChar hero = Hero();
        int run = 0;
        // The echo answers true only on the first run, and the cash bag is asserted to appear only
        // on the second.
        GameMaster.caller.ListenEcho("alreadyPinata", () => run == 0);
        for (; run < 2; run++) {
            float speed = hero.generalSpeed;
            hero.ChangeState(new MainCharStatePinata());
            ParticleSystem parts = hero.GetComponentInChildren<ParticleSystem>();
            Assert.True(parts.isPlaying);
            // Asking for 90 upward leaves vY at 55, and a horizontal boost of 5 leaves the speed
            // unchanged here. After the 6 boost and the landing, vY is 20 and the speed is 21
            // higher.
            hero.receiveVerticalBoost(90);
            hero.receiveHorizontalBoost(5);
            Assert.Equal(55, hero.vY);
            Assert.Equal(speed, hero.generalSpeed);
            hero.receiveHorizontalBoost(6);
            Land(hero);
            Assert.Equal(20, hero.vY);
            Assert.Equal(speed + 21, hero.generalSpeed);
            Assert.False(parts.gameObject.activeSelf);
            Assert.Equal(run == 1, GameObject.Find("pinataCashBag") != null);
            // The hero stays immune for four frames after landing and loses it on the fifth.
            Engine.Run(4);
            Assert.True(hero.immune);
            Engine.Step();
            Assert.False(hero.immune);
        }
    }

    // Placed as a scene does, then the spawn's OnInstantiate.
    static T Spawn<T>(float x, GameObject go) where T : Component {
        // Position is set before the component is added. SendMessage then reaches every component
        // on the object that has OnInstantiate.
        go.transform.position = new Vector3(x, 0, 0);
        T t = go.AddComponent<T>();
        go.SendMessage("OnInstantiate");
        return t;
    }

    static Renderer Firework(float x) {
        // A child trail with a particle system is added under the firework.
        GameObject go = new GameObject("firework", typeof(Puppet), typeof(Renderer));
        new GameObject("trail", typeof(ParticleSystem)).transform.parent = go.transform;
        return Spawn<FireworkParticle>(x, go).GetComponent<Renderer>();
    }

    /// <summary>
    /// Counts explosion sounds in the whole played log, so callers compare against a count taken
    /// earlier.
    /// </summary>
    static int Blasts() { return AudioController.played.FindAll(s => s == "BB3_SFX_Firework_Explosion").Count; }

    [Fact]
    public void FireworkExplodesOnce() {
        MainChar hero = Hero();
        int blasts = Blasts();
        Renderer far = Firework(10000), near = Firework(0);
        // The near rocket starts tilted, with z rotation between 330 and 359.5 degrees.
        Assert.InRange(near.transform.rotation.eulerAngles.z, 330, 359.5f);
        Engine.Run(3);
        Assert.True(near.enabled && near.transform.position.y > 0 && Xy(near, hero) < 100);
        // The hero is kept 5000 above for 12 frames so nothing touches. Putting him on the rocket
        // then bursts it: the renderer turns off, vY becomes 40 and both effect objects appear.
        hero.transform.position = new Vector3(0, 5000, 0);
        Engine.Run(12);
        hero.transform.position = near.transform.position;
        Engine.Step();
        Assert.False(near.enabled);
        Assert.Equal(40, hero.vY);
        Assert.NotNull(GameObject.Find("ExplosionFirework"));
        Assert.NotNull(GameObject.Find("FireworkPart"));
        // The burst rocket stays active 35 frames more and is switched off on the 36th.
        Engine.Run(34);
        Assert.True(near.gameObject.activeSelf);
        Engine.Step();
        Assert.False(near.gameObject.activeSelf);
        Engine.Run(28);
        Assert.True(far.enabled);
        // The far rocket bursts with the hero 2000 above it, adding the second explosion sound.
        hero.transform.position = far.transform.position + new Vector3(0, 2000, 0);
        Engine.Step();
        Assert.Equal(blasts + 2, Blasts());
        float volume = AudioController.playedObjects[AudioController.playedObjects.Count - 1].volume;
        // Volume is clamp01(3 - distance / 800). At a distance of 2000 that is 3 - 2.5 = 0.5.
        // Beyond 2400 it is 0, and under 1600 it is 1.
        Assert.Equal(Mathf.Clamp01(3 - (far.transform.position - hero.transform.position).magnitude / 800), volume, 4);
        // A rocket one unit from an object carrying UnityParticleExplosion, turned 90 degrees,
        // bursts on the next step and counts one doorExplosion.
        Renderer door = Firework(-3000);
        GameObject wall = new GameObject("wall", typeof(UnityParticleExplosion));
        wall.transform.position = new Vector3(-3001, 0, 0);
        wall.transform.rotation = Quaternion.Euler(0, 0, 90);
        Engine.Step();
        Assert.False(door.enabled);
        Assert.Equal(1, MissionMaster2.counts["doorExplosion"]);
        // The third explosion sound comes within the following 80 frames.
        Engine.Run(80);
        Assert.Equal(blasts + 3, Blasts());
    }

    // Its puppet runs in the game state the scene sets.
    static T Helper<T>(GameState state = GameState.PLAY_STATE) where T : Fairy {
        GameObject go = new GameObject("helper", typeof(Puppet), typeof(tk2dSprite));
        go.GetComponent<Puppet>().gameState = state;
        // Every helper spawns at x = -300.
        return Spawn<T>(-300, go);
    }

    /// <summary>
    /// Averages the on-screen distance over 300 frames. The step runs in the loop increment, so the
    /// first sample is the current frame.
    /// </summary>
    static float Mean(Component a, Component b) {
        float sum = 0;
        for (int i = 0; i < 300; i++, Engine.Step()) sum += Xy(a, b);
        return sum / 300;
    }

    [Fact]
    public void FairyFollowsWidensShiftsAndGoes() {
        MainChar hero = Hero();
        Fairy fairy = Helper<Fairy>();
        // After LaunchBegin, the fairy's average distance must grow by more than 50.
        Engine.Run(100);
        float near = Mean(fairy, hero);
        GameMaster.caller.Call("LaunchBegin");
        Engine.Run(100);
        Assert.True(Mean(fairy, hero) > near + 50);
        // A hero moved to x = 5000 must be caught up to within 500 in 300 frames.
        hero.transform.position = new Vector3(5000, 0, 0);
        Engine.Run(300);
        Assert.True(Xy(fairy, hero) < 500);
        float x = fairy.transform.position.x;
        // translateThem shifts the fairy's x by exactly the given amount.
        GameMaster.caller.Call("translateThem", 100f);
        Assert.Equal(x + 100, fairy.transform.position.x, 3);
        GameMaster.caller.Call("destroyFairies");
        // A destroyed object compares false in Unity, so this asserts destroyFairies removed the
        // fairy.
        Assert.False(fairy);
    }

    [Fact]
    public void ChiliFreezesTheGameAndHomesIn() {
        MainChar hero = Hero();
        // GameState.ALL lets the chili's puppet run whatever the game state is.
        ChiliBomb chili = Helper<ChiliBomb>(GameState.ALL);
        Engine.Run(20);
        Assert.True(GameMaster.caller.Echo("isThereAChiliHere"));
        // Thirty-six frames after useBomb, the hero is held at y = 400 and the chili sits at (0,
        // 600, -200), 200 above him.
        hero.transform.position = new Vector3(0, 400, 0);
        GameMaster.caller.Call("useBomb");
        Engine.Run(36);
        Assert.Equal(400, hero.y);
        Assert.Equal(new Vector3(0, 600, -200), chili.transform.position);
        // The game must stay FROZEN for as long as the chili is active, checked for at most 200
        // frames. Afterwards play resumes and the hero gets a vY of 60.
        for (int i = 0; i < 200 && chili.gameObject.activeSelf; i++) {
            Assert.Equal(GameState.FROZEN, PuppetMaster.gameState);
            Engine.Step();
        }
        Assert.Equal(GameState.PLAY_STATE, PuppetMaster.gameState);
        Assert.Equal(60, hero.vY);
    }

    [Fact]
    public void FuelRefillsStompsAndFollowsTheCamera() {
        MainChar hero = Hero();
        FuelFajita fuel = Helper<FuelFajita>();
        Engine.Run(20);
        // With the camera at x = 1000, translateThem must leave the fuel helper where it is,
        // unlike the fairy.
        Cameraman.inst.transform.position = new Vector3(1000, 0, 0);
        GameMaster.caller.Call("LaunchBegin");
        Vector3 at = fuel.transform.position;
        GameMaster.caller.Call("translateThem", 100f);
        Assert.Equal(at, fuel.transform.position);
        hero.transform.position = new Vector3(5000, 0, 0);
        Engine.Run(300);
        // Even with the hero at 5000, the helper must stay within 500 of (800, 500), which is 200
        // left of the camera.
        Assert.True(((Vector2)fuel.transform.position - new Vector2(800, 500)).magnitude < 500);
        // During callFuel the state stays Stop while the helper is active. The hero gets five
        // stomps, and Stop lasts 12 more frames before Play returns within two more.
        GameMaster.caller.Call("callFuel");
        for (int i = 0; i < 100 && fuel.gameObject.activeSelf; i++) {
            Assert.Equal(GameState.Stop, PuppetMaster.gameState);
            Engine.Step();
        }
        Assert.Equal(5, hero.stomps);
        Engine.Run(12);
        Assert.Equal(GameState.Stop, PuppetMaster.gameState);
        Engine.Run(2);
        Assert.Equal(GameState.Play, PuppetMaster.gameState);
    }
}
