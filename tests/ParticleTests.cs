/*
 * Tests particle bursts, a particle-system controller, the cloud and ground-asset generators and a
 * worm by building small objects in code, stepping the engine and checking positions, velocities
 * and whether objects are active. Burst builds a puppet with two particle children and an
 * explosion script. Boom explodes that burst and returns its first part. Set writes private
 * instance fields by reflection. Tests that touch the hero, its rift state or gravity call Scene
 * first so the start scene exists; the others only launch and build what they need.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class ParticleTests {
    /// <summary>
    /// Launches afresh and builds the start scene, so MainChar.instance and the FPI object exist
    /// before anything spawns.
    /// </summary>
    static void Scene() { Play.Launch(); Play.StartScene(); }

    static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }

    static void Near(Vector3 e, Vector3 a) {
        // Positions come from float arithmetic, so they are compared within .01 units rather than
        // for exact equality.
        Assert.True((e - a).magnitude < .01f);
    }

    static void Set(object o, string f, object v) {
        // GetField is asked for non-public instance fields only, so a public or static field name
        // gives null and SetValue throws.
        o.GetType().GetField(f, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, v);
    }

    /// <summary>
    /// The new child sits at a world position, the origin by default. With a null type it returns
    /// the child's own Transform, which MakeWorm uses for bare body parts.
    /// </summary>
    static Component Child(GameObject parent, System.Type type, Vector3 at = default(Vector3)) {
        GameObject go = new GameObject("p");
        go.transform.parent = parent.transform;
        go.transform.position = at;
        return type == null ? go.transform : go.AddComponent(type);
    }

    // A burst as a scene holds it: a puppet, a part and a plain part, the explosion.
    static T Burst<T>(System.Type part) where T : Component {
        // The first child is of the given type and the second is a plain BaseParticle. Tests reach
        // that plain second part with index [1].
        GameObject go = new GameObject("b", typeof(Puppet));
        Child(go, part);
        Child(go, typeof(BaseParticle));
        return go.AddComponent<T>();
    }

    // A plain burst (or one floating in space) spawned at: its first part.
    static BaseParticle Boom(System.Type part, Vector3 at, bool floats = false) {
        NormalParticleExplosion burst = Burst<NormalParticleExplosion>(part);
        // Only floating bursts get OnInstantiate here, sent after FloatInSpace is added and before
        // explode; plain bursts go straight to explode.
        if (floats) {
            burst.gameObject.AddComponent<FloatInSpace>();
            burst.SendMessage("OnInstantiate");
        }
        burst.explode(at);
        // GetComponentInChildren searches depth-first in child order, so it finds the part of the
        // requested type that Burst added first.
        return burst.GetComponentInChildren<BaseParticle>();
    }

    [Fact]
    public void FeathersMoveByTimeAndGoOut() {
        Scene();
        BaseParticle f = Boom(typeof(FeatherParticle), Vector3.zero);
        // At timeScale 0 an engine step must leave the feather at the origin and still active.
        f.pup.time.timeScale = 0;
        Engine.Step();
        Assert.Equal(Vector3.zero, f.transform.position);
        Assert.True(f.gameObject.activeSelf);
        // updateNoTime moves by half of vX and .6 of vY whatever the time scale; e.g. vX 10 and vY
        // 20 land it at (5, 12).
        f.updateNoTime();
        Assert.Equal(V(f.vX * .5f, f.vY * .6f), f.transform.position);
        f.pup.time.timeScale = 1;
        // 120 steps at full time are enough for the feather to go out, and that deactivates the
        // whole puppet.
        Engine.Run(120);
        Assert.False(f.pup.gameObject.activeSelf);
        // A huge vX then checks that the spin per update stays under about 52.6 degrees on either
        // update path.
        f.vX = 1000;
        for (int i = 0; i < 40; i++) {
            float z = f.transform.eulerAngles.z;
            if (i % 2 == 0) f.update(); else f.updateNoTime();
            // (d + 540) % 360 - 180 wraps the change into -180..180 before taking the absolute
            // value; e.g. a turn from 350 to 10 gives (10 - 350 + 540) % 360 - 180 = 20.
            Assert.InRange(Mathf.Abs((f.transform.eulerAngles.z - z + 540) % 360 - 180), 0, 52.6f);
        }
    }

    /// <summary>
    /// The first part is a FeatherParticle or a plain part. The private isFeather flag follows that
    /// choice, and a fixed push and x force keep the drift predictable.
    /// </summary>
    static FeatherParticleExplosion Feathers(bool feather) {
        FeatherParticleExplosion burst = Burst<FeatherParticleExplosion>(feather ? typeof(FeatherParticle) : typeof(BaseParticle));
        Set(burst, "isFeather", feather);
        burst.initPush = 5;
        burst.explosionXForce = 10;
        return burst;
    }

    [Fact]
    public void FeatherBurstDriftsDoorKeepsSpeed() {
        Scene();
        FeatherParticleExplosion feathers = Feathers(true), parts = Feathers(false);
        feathers.sustain = 10;
        parts.onDoor = true;
        feathers.explode(Vector3.zero);
        parts.explode(Vector3.zero);
        BaseParticle f = feathers.GetComponentInChildren<BaseParticle>(), p = parts.GetComponentInChildren<BaseParticle>();
        // Feather speed is measured with 30 added to vY. Door parts keep a speed of 5 to 20.
        Assert.InRange(new Vector2(f.vX, f.vY + 30).magnitude, 70, 400);
        Assert.InRange(new Vector2(p.vX, p.vY).magnitude, 5, 20);
        Engine.Run(2);
        // 20 - 20.5 + 5 grown by sustain; 20 + 1.5 + 10 * .15 + 5 kept on the door
        float v = 4.5f * 1.002f + .01f;
        // Two sustained steps move 4.519 and then about 4.538, about 9.06 in total on x, with no y
        // movement.
        Near(V(v + v * 1.002f + .01f, 0), feathers.transform.position);
        // The door burst moves 28 per step on x while its y moves 15 * .9 and then 15 * .81, a sum
        // of 25.65.
        Near(V(56, 15 * .9f + 15 * .81f), parts.transform.position);
        Engine.Run(80);
        // Within 80 more steps onDoor clears itself.
        Assert.False(parts.onDoor);
    }

    [Fact]
    public void UndergroundPartsDampOutFarLeft() {
        Scene();
        BaseParticle p = Boom(typeof(UndergroundParticle), V(0, -5000));
        // Half time halves each step's move, as the position check traces.
        p.pup.time.timeScale = .5f;
        float vX = p.vX, vY = p.vY, vR = p.vR;
        Engine.Step();
        // One step damps vX by .92 and then .99, takes .5 of gravity off vY before damping it by
        // .83, and damps vR by .83. For example, vY 10 becomes 9.5 * .83 = 7.885.
        Assert.Equal(vX * .92f * .99f, p.vX, 3);
        Assert.Equal((vY - .5f) * .83f, p.vY, 3);
        Assert.Equal(vR * .83f, p.vR, 3);
        // The position uses the starting vX and the vY after gravity but before damping, each
        // halved by the time scale.
        Near(V(vX * .5f, -5000 + (vY - .5f) * .5f), p.transform.position);
        Engine.Run(30);
        Assert.True(p.pup.gameObject.activeSelf);
        // Near the origin the puppet survives 30 steps; moved to x -1500, it deactivates on the
        // next step.
        p.pup.transform.position = V(-1500, -5000);
        Engine.Step();
        Assert.False(p.pup.gameObject.activeSelf);
    }

    [Fact]
    public void RiftOrNoGravityFloats() {
        Scene();
        // inRift is read while the floating burst is set up. So p floats in rift time, and q,
        // built after the flag is cleared, does not.
        MainChar.instance.inRift = true;
        BaseParticle p = Boom(typeof(PhysicalParticle), Vector3.zero, true);
        MainChar.instance.inRift = false;
        BaseParticle q = Boom(typeof(PhysicalParticle), Vector3.zero, true);
        float vY = p.vY, qY = q.vY;
        // One step at the .025 rift time scale moves p by its velocity times .025.
        Vector3 at = V(p.vX, vY) * .025f;
        Engine.Step();
        Assert.Equal(.025f, p.pup.time.timeScale);
        Near(at, p.transform.position);
        // Inside the rift vY is untouched by a step, while q outside it loses 1 per step to
        // gravity.
        Assert.Equal(vY, p.vY);
        Assert.Equal(qY - 1, q.vY, 3);
        // noGravity moves the existing q into the same state: .025 time scale and fY 0 on its
        // plain part.
        PuppetMaster.caller.Call("noGravity");
        Assert.Equal(.025f, q.pup.time.timeScale);
        Assert.Equal(0, q.pup.GetComponentsInChildren<BaseParticle>()[1].fY);
        // With a stack set, Pool hands the puppet back so Pooled.instantiate can return the same
        // object.
        q.pup.stack = new System.Collections.Generic.Stack<GameObject>();
        q.pup.Pool();
        // The reused burst explodes again and its plain part again loses 1 per step, so noGravity
        // does not carry over to a respawn.
        Pooled.instantiate("", Vector3.zero, q.pup.stack).GetComponent<NormalParticleExplosion>().explode(Vector3.zero);
        BaseParticle r = q.pup.GetComponentsInChildren<BaseParticle>()[1];
        float rY = r.vY;
        Engine.Step();
        Assert.Equal(rY - 1, r.vY, 3);
    }

    [Fact]
    public void AutoExplodeBurstsWhereSpawned() {
        Play.Launch();
        // This prefab explodes at its spawn point without any explode call from the test.
        GameObject smack = Puppet.instantiate("enemies/99_misc/BigSmackExplosion", V(300, 200));
        BaseParticle p = smack.GetComponentInChildren<BaseParticle>();
        Assert.Equal(V(300, 200), p.transform.position);
        Engine.Run(80);
        Assert.False(smack.activeSelf);
        // After it goes inactive, the next spawn of the same prefab returns the same object and
        // explodes it at the new point.
        Assert.Same(smack, Puppet.instantiate("enemies/99_misc/BigSmackExplosion", V(-100, 0)));
        Assert.Equal(V(-100, 0), p.transform.position);
    }

    [Fact]
    public void ControllerPlaysCollidesAndResumes() {
        Play.Launch();
        // Two explosion objects are made in this order. The checks expect the first as collision
        // plane 0 on b and the second as plane 1 on a.
        Transform floor = new GameObject("a", typeof(UnityParticleExplosion)).transform, wall = new GameObject("b", typeof(UnityParticleExplosion)).transform;
        GameObject go = new GameObject("s");
        ParticleSystem a = (ParticleSystem)Child(go, typeof(ParticleSystem)), b = (ParticleSystem)Child(go, typeof(ParticleSystem));
        go.AddComponent<UnityParticleController>();
        go.SendMessage("OnInstantiate");
        Assert.Same(floor, b.collision.GetPlane(0));
        Assert.Same(wall, a.collision.GetPlane(1));
        Engine.Run(10);
        // Deactivating pauses both systems. Reactivating resumes them without rewinding, so a's
        // time stays past .1.
        go.SetActive(false);
        Assert.True(a.isPaused && b.isPaused);
        go.SetActive(true);
        Assert.True(a.isPlaying && b.isPlaying && a.time > .1f);
        // OnInstantiate restarts the systems from time 0.
        go.SendMessage("OnInstantiate");
        Assert.Equal(0, a.time);
        // After overrideStop a reactivation leaves both systems stopped. After overridePlay it
        // plays both again, even one stopped by hand.
        go.SendMessage("overrideStop");
        go.SetActive(false); go.SetActive(true);
        Assert.False(a.isPlaying || b.isPlaying);
        go.SendMessage("overridePlay");
        a.Stop();
        go.SetActive(false); go.SetActive(true);
        Assert.True(a.isPlaying && b.isPlaying);
    }

    [Fact]
    public void BigSmackFlashesOnlyOnScreen() {
        Scene();
        UIPage flash = UI.GetPage("WhiteFlash2");
        // The explosion lands 100 above the spawn point at depth -250, and the WhiteFlash2 page
        // shows.
        Puppet.instantiate("fairies/BigSmack", V(100, 50));
        GameObject smack = GameObject.Find("BigSmackExplosion");
        Assert.Equal(new Vector3(100, 150, -250), smack.transform.position);
        Assert.True(flash.isShown);
        Engine.Run(40);
        Assert.False(flash.gameObject.activeSelf);
        // Spawned at x 2000, no flash shows.
        Puppet.instantiate("fairies/BigSmack", V(2000, 50));
        Assert.False(flash.isShown);
    }

    [Fact]
    public void CloudsByDistancePooledReused() {
        Play.Launch();
        CloudGenerator gen = new GameObject("clouds").AddComponent<CloudGenerator>();
        gen.myCloud = "1";
        // Equal minimum and maximum settings take the randomness out of distance, height and
        // scale, so positions can be asserted exactly.
        gen.minDistForCloud = gen.maxDistForCloud = 100;
        gen.minCloudHeight = gen.maxCloudHeight = 50;
        gen.color = new Color(1, 1, 1, .5f);
        gen.minScale = gen.maxScale = 1;
        Transform t = gen.transform;
        Engine.Run(2);
        // Two steps give six clouds; the first sits at x 2000, height 50, depth -10.
        Assert.Equal(6, t.childCount);
        Assert.Equal(new Vector3(2000, 50, -10), t.GetChild(0).localPosition);
        tk2dSprite s = t.GetChild(5).GetComponent<tk2dSprite>();
        Assert.Matches("^env1_cloud1[1-5]$", s.spriteName);
        // With alpha .5 and scale 1 set, alpha comes out between .55 and .65 and scale y between
        // 1.25 and 1.75. x may be mirrored, hence the absolute value.
        Assert.InRange(s.color.a, .55f, .65f);
        Assert.InRange(s.scale.y, 1.25f, 1.75f);
        Assert.Equal(s.scale.y, Mathf.Abs(s.scale.x));
        // going right does not count
        float[] xs = { 50, -79, -81, -4500, -4700 };
        // -79 adds nothing and -81 adds a cloud. -4500 adds one more, and -4700 adds none.
        int[] counts = { 6, 6, 7, 8, 8 };
        for (int i = 0; i < 5; i++) {
            t.position = V(xs[i], 0);
            Engine.Step();
            Assert.Equal(counts[i], t.childCount);
            // 6 % count picks child 0 while there are six clouds and child 6 after that. Only at
            // -4500 is that child inactive; at -4700 it is active again and back at x 2000.
            Assert.Equal(i != 3, t.GetChild(6 % t.childCount).gameObject.activeSelf);
        }
        Assert.Equal(2000, t.GetChild(6).position.x, 3);
    }

    [Fact]
    public void GroundAssetsByDistance() {
        Play.Launch();
        GroundAssetsGenerator gen = new GameObject("ground").AddComponent<GroundAssetsGenerator>();
        gen.myAssets = "3";
        gen.minDistForAsset = gen.maxDistForAsset = 100;
        Transform t = gen.transform;
        // -100 adds the second asset, -50 and -199 add nothing, and -200 adds the third, so an
        // asset comes every 100 units moved left.
        float[] xs = { 0, -100, -50, -199, -200 };
        int[] counts = { 1, 2, 2, 2, 3 };
        for (int i = 0; i < 5; i++) {
            t.position = V(xs[i], 0);
            Engine.Step();
            Assert.Equal(counts[i], t.childCount);
            // The newest asset is the last child, and its sprite is one of two foreground sprites.
            Assert.Matches("^env3_bgForeground_00[01]$", t.GetChild(counts[i] - 1).GetComponent<tk2dSprite>().spriteName);
        }
    }

    static Worm MakeWorm() {
        GameObject go = new GameObject("worm");
        // The worm is built inactive, so its activation code runs only at SetActive(true), after
        // every part and private field is set.
        go.SetActive(false);
        go.AddComponent<Puppet>();
        Worm worm = go.AddComponent<Worm>();
        Transform[] parts = new Transform[5];
        Color[] colors = new Color[5];
        for (int i = 0; i < 5; i++) {
            // Five parts, 50 apart going left at height 100, become children 0 to 4. Each part's
            // color has red equal to its index.
            parts[i] = (Transform)Child(go, null, V(-50 * i, 100));
            colors[i] = new Color(i, 1, 0);
        }
        Set(worm, "allParts", parts);
        Set(worm, "allColors", colors);
        worm.front = parts[1];
        worm.back = parts[3];
        worm.toMove = Child(go, typeof(tk2dSprite)).transform;
        // Child 5 is the sprite that moves, and child 6 holds the renderer with a ShadowCaster,
        // which Explode hides.
        Child(go, typeof(Renderer)).gameObject.AddComponent<ShadowCaster>();
        worm.toFollow = MainChar.instance.transform;
        go.SetActive(true);
        return worm;
    }

    [Fact]
    public void WormFollowsAndSplurts() {
        Scene();
        Worm worm = MakeWorm();
        // The sprite is chosen at activation: the worm made before isBeast stays burrito, and a
        // second worm made after it gets beast.
        MainChar.instance.isBeast = true;
        Assert.Equal("burrito_worm", worm.toMove.GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("beast_worm", MakeWorm().toMove.GetComponent<tk2dSprite>().spriteName);
        Engine.Run(3);
        Transform t = worm.transform;
        // After three steps the head sits on the hero and each part trails 50 behind the one
        // before it.
        Assert.Equal(worm.toFollow.position, t.GetChild(0).position);
        for (int i = 1; i < 5; i++)
            Assert.Equal(50, (t.GetChild(i).position - t.GetChild(i - 1).position).magnitude, 3);
        Assert.Equal((worm.front.position + worm.back.position) * .5f, worm.toMove.position);
        worm.pup.stack = new System.Collections.Generic.Stack<GameObject>();
        // Explode spawns an important splurt at the tail (child 4) in the tail's color with alpha
        // .8, hides the shadow renderer and deactivates the worm.
        worm.SendMessage("Explode");
        GameObject splurt = GameObject.Find("EnemyExplosionSplurt");
        Assert.Equal(t.GetChild(4).position, splurt.transform.position);
        Assert.Equal(new Color(4, 1, 0, .8f), splurt.GetComponent<ParticleSystem>().startColor);
        Assert.True(splurt.GetComponent<EnemySplurt>().isImportant);
        Assert.False(t.GetChild(6).GetComponent<Renderer>().enabled || worm.gameObject.activeSelf);
        Engine.Run(60);
        Assert.Null(GameObject.Find("EnemyExplosionSplurt"));
        // Because the stack was set, the worm goes back to the pool; the next spawn returns it
        // with the shadow renderer enabled again.
        Assert.Same(worm.gameObject, Pooled.instantiate("", Vector3.zero, worm.pup.stack));
        Assert.True(t.GetChild(6).GetComponent<Renderer>().enabled);
    }
}
