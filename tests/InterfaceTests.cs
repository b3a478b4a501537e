/*
 * Builds small interface objects by hand and checks the UI behaviours on them. It covers the card
 * popup and pollo reveal, GAF transitions with nested shades, return keys, expanding briefs,
 * debrief cards, the KO screen, unlock gates, wiggle loops, centring, the distance record and
 * several small components. Roots are built inactive, so private fields can be filled by
 * reflection before their enable-time code runs. Children are attached under the root. Every test
 * first launches a save and the start scene through Begin, then steps Engine frames and reads back
 * text, colours, sprite names, positions and page visibility.
 */
using System;
using System.Reflection;
using I2.Loc;
using UnityEngine;
using Xunit;

public class InterfaceTests {
    static void Begin() { Play.Launch(); Play.StartScene(); }

    // A root is built inactive, to wake once its fields are set.
    static GameObject Obj(string name, GameObject parent, params Type[] types) {
        GameObject go = new GameObject(name);
        // Unity's bool test is false for null, so a root without a parent is the object left
        // inactive.
        if (parent) go.transform.parent = parent.transform; else go.SetActive(false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// A null path reads the object itself. Otherwise Transform.Find resolves the path, which may
    /// contain slashes such as "banner/white".
    /// </summary>
    static T Get<T>(GameObject go, string path = null) { return (path == null ? go.transform : go.transform.Find(path)).GetComponent<T>(); }

    /// <summary>
    /// Looks in public and non-public instance fields. An unknown name makes GetField return null,
    /// so SetValue then throws.
    /// </summary>
    static void Set(object o, string f, object v) { o.GetType().GetField(f, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, v); }

    [Fact]
    public void CardPopupAnswersAndPolloRevealsOnTwoClicks() {
        Begin();
        GameObject go = Obj("popup", null, typeof(MovieClip), typeof(GAF2PartsPopup), typeof(UIBBPopup));
        UIBBPopup pop = Get<UIBBPopup>(go);
        foreach (string f in new[] { "titleText", "cardText", "descriptionText" })
            Set(pop, f, Get<tk2dTextMesh>(Obj(f, go, typeof(tk2dTextMesh), typeof(Localize))));
        foreach (string f in new[] { "imageSprite", "cardSprite" })
            Set(pop, f, Get<tk2dSprite>(Obj(f, go, typeof(tk2dSprite))));
        Color[] colors = new Color[7];
        // Each colour has a distinct red of i * 0.1, so the colour the card picks shows its index.
        for (int i = 0; i < 7; i++) colors[i] = new Color(i * 0.1f, 0, 0, 1);
        Set(pop, "colors", colors);
        // The buttons are named Yes and No, and the popup finds them under the root.
        foreach (string f in new[] { "Yes", "No" }) Obj(f, go, typeof(UIButton));
        go.SetActive(true);
        string said = null;
        // With the chili icon, the title key is shown translated, the card takes colour 1 and the
        // green full card sprite, and the icon sprite is set as given.
        pop.Show("flash sales desc", "card", "desc", "ui_icon_large_consumables_chili", x => said = "yes", x => said = "no");
        Assert.True(pop.isShown);
        Assert.Equal("SALE ENDS IN", Get<tk2dTextMesh>(go, "titleText").text);
        Assert.Equal(colors[1], Get<tk2dTextMesh>(go, "cardText").color);
        Assert.Equal("ui_card_large_full_green", Get<tk2dSprite>(go, "cardSprite").spriteName);
        Assert.Equal("ui_icon_large_consumables_chili", Get<tk2dSprite>(go, "imageSprite").spriteName);
        // No calls the second callback.
        go.transform.Find("No").SendMessage("OnMouseDown");
        Assert.Equal("no", said);
        // A gummy icon picks colour 4, and Yes calls the first callback.
        pop.Show("t", "c", "d", "ui_icon_bb_gummy", x => said = "yes");
        Assert.Equal(colors[4], Get<tk2dTextMesh>(go, "cardText").color);
        go.transform.Find("Yes").SendMessage("OnMouseDown");
        Assert.Equal("yes", said);
        // Without callbacks, clicking both buttons leaves said as it was.
        pop.Show("t", "c", "d", "ui_icon_bb_gummy");
        foreach (string f in new[] { "Yes", "No" }) go.transform.Find(f).SendMessage("OnMouseDown");
        Assert.Equal("yes", said);
        // The pollo icon opens sc_polloReveal on the 49th frame, not before.
        pop.Show("t", "c", "d", "ui_icon_large_bb_pollo");
        Engine.Run(48);
        Assert.Null(UI.GetPage("sc_polloReveal"));
        Engine.Run(1);
        UIPage page = UI.GetPage("sc_polloReveal");
        Assert.True(page.isShown);
        GameObject revealed = page.transform.Find("revealed").gameObject;
        Assert.False(revealed.activeSelf);
        int debriefs = 0;
        Master.caller.Listen("beginDebrief", () => debriefs++);
        // The relay forwards its mouse-down to the reveal page's button.
        GameObject relay = new GameObject("relay", typeof(UIButtonRelay));
        Get<UIButtonRelay>(relay).toRelay = Get<UIButton>(page.gameObject);
        relay.SendMessage("OnMouseDown");
        // The first click shows the revealed part within 13 frames, with its rays rotating at
        // speed 2.
        Engine.Run(13);
        Assert.True(revealed.activeSelf);
        Assert.Equal(2, Get<Rotate>(page.gameObject, "revealed/rays").rotateSpeed);
        // The second click closes the page within 16 frames, starts exactly one debrief and shows
        // WhiteFlash, which is gone 20 frames later.
        relay.SendMessage("OnMouseDown");
        Engine.Run(16);
        Assert.False(page.isShown);
        Assert.Equal(1, debriefs);
        Assert.True(UI.GetPage("WhiteFlash").isShown);
        Engine.Run(20);
        Assert.False(UI.GetPage("WhiteFlash").isShown);
    }

    [Fact]
    public void GafTransitionHoldsMidwayAndShadesNest() {
        Begin();
        Master.caller.Call("newGameplaySession");
        GameObject shade = Obj("shade", null, typeof(UIPage)), shade2 = Obj("shade2", null, typeof(UIPage));
        GameObject popup = Obj("popup", null, typeof(UIPage), typeof(UIReactionShade2));
        GameObject tr = Obj("transition", null, typeof(MovieClip), typeof(TransitionGAF), typeof(UIReactionShade2), typeof(UIReactionSound), typeof(UIReactionGAFAnim));
        UIReactionShade2 a = Get<UIReactionShade2>(popup), b = Get<UIReactionShade2>(tr);
        // The popup and the transition share the same two shade pages.
        a.shadingPage = b.shadingPage = Get<UIPage>(shade);
        a.shadingPage2 = b.shadingPage2 = Get<UIPage>(shade2);
        // The shade reacts as ShowThenHide, and the swoosh plays on HideShow, so showing the
        // transition makes no sound.
        b.trigger = ReactionTrigger.ShowThenHide;
        Get<UIReactionSound>(tr).sound = "swoosh";
        Get<UIReactionSound>(tr).trigger = ReactionTrigger.HideShow;
        MovieClip mc = Get<MovieClip>(tr);
        // Frame events named transition and transitionEnd sit at frames 10 and 20.
        mc.AddEvent(10, "transition");
        mc.AddEvent(20, "transitionEnd");
        popup.SetActive(true);
        tr.SetActive(true);
        // A popup at z = 50 puts its shade clone at z = 60.
        popup.transform.position = new Vector3(0, 0, 50);
        Get<UIPage>(popup).Show();
        Assert.Equal(60, GameObject.Find("shade(Clone)").transform.position.z);
        TransitionGAF t = Get<TransitionGAF>(tr);
        t.Show();
        Assert.NotNull(GameObject.Find("shade2(Clone)"));
        Assert.DoesNotContain("swoosh", AudioController.played);
        // The clip holds at frame 10, the transition event, after 15 frames, and the second shade
        // is gone by then.
        Engine.Run(15);
        Assert.Equal(10, mc.currentFrame);
        Assert.Null(GameObject.Find("shade2(Clone)"));
        // Hide only takes effect later: within 10 frames the transition is hidden and the swoosh
        // has played.
        t.Hide();
        Assert.True(t.isShown);
        Engine.Run(10);
        Assert.False(t.isShown);
        Assert.Contains("swoosh", AudioController.played);
        int plays = AudioController.played.Count;
        // An instant Hide on an already hidden transition plays no further sound.
        t.Hide(true);
        Assert.Equal(plays, AudioController.played.Count);
        // After the popup is hidden, no shade clone remains, and showing the popup again brings
        // one back.
        Get<UIPage>(popup).Hide();
        Get<UIPage>(popup).Hide();
        Assert.Null(GameObject.Find("shade(Clone)"));
        Get<UIPage>(popup).Show();
        Assert.NotNull(GameObject.Find("shade(Clone)"));
        // An instant Hide in the middle of the transition also removes the second shade.
        t.Show();
        Engine.Run(5);
        t.Hide(true);
        Assert.Null(GameObject.Find("shade2(Clone)"));
    }

    [Fact]
    public void ReturnRunsTheMethodWhileShown() {
        Begin();
        GameObject go = Obj("options", null, typeof(UIPage));
        Get<UIReactionReturn>(Obj("back", go, typeof(UIReactionReturn))).function = "DecideNextDebriefScreen";
        go.SetActive(true);
        int debriefs = 0;
        Master.caller.Listen("beginDebrief", () => debriefs++);
        // On the first pass the page has not been shown, so Escape must start no debrief. After
        // Show, the next Escape runs DecideNextDebriefScreen, which leads to one beginDebrief.
        for (int i = 0; i < 2; i++) {
            Input.PressKey(KeyCode.Escape);
            Engine.Run(2);
            Assert.Equal(i, debriefs);
            Get<UIPage>(go).Show();
        }
    }

    [Fact]
    public void BriefPopsOrExpandsThenPools() {
        Begin();
        GameObject go = new GameObject("brief", typeof(Puppet), typeof(UIReactionExpandMeBrief));
        // Without overrideOnEnable, the brief deactivates within 7 frames and its x scale stays 1.
        Engine.Run(7);
        Assert.False(go.activeSelf);
        Assert.Equal(1, go.transform.localScale.x, 3);
        // Through overrideOnEnable it stays active for 8 frames, then deactivates with a scale of
        // (6, 4, 1).
        go.SetActive(true);
        Get<UIReactionExpandMeBrief>(go).overrideOnEnable();
        Engine.Run(8);
        Assert.True(go.activeSelf);
        Engine.Run(8);
        Assert.False(go.activeSelf);
        Assert.Equal(new Vector3(6, 4, 1), go.transform.localScale);
    }

    [Fact]
    public void DebriefCardGreyUntilFlipped() {
        Begin();
        GameObject holder = Obj("cards", null);
        GameObject go = Obj("card", holder, typeof(UIDebriefCard));
        Obj("shader", go, typeof(Renderer));
        Obj("rays", go, typeof(tk2dSprite), typeof(Renderer));
        Obj("glow", go, typeof(tk2dSprite), typeof(Renderer));
        holder.SetActive(true);
        // The shader is looked up directly under the holder, not under the card it was built in.
        Renderer grey = Get<Renderer>(holder, "shader");
        Renderer glow = Get<Renderer>(go, "glow");
        // Before Show, the grey shader is on at z = -100.
        Assert.True(grey.enabled);
        Assert.Equal(-100, grey.transform.position.z);
        // After Show the grey stays for 8 frames and is off by the 10th, when the glow is on and
        // the holder sits at z = -25.
        Get<UIDebriefCard>(go).Show();
        Engine.Run(8);
        Assert.True(grey.enabled);
        Engine.Run(2);
        Assert.False(grey.enabled);
        Assert.True(glow.enabled);
        Assert.Equal(-25, holder.transform.position.z);
        // Forty frames later the glow is off and the holder is back at z = 0.
        Engine.Run(40);
        Assert.False(glow.enabled);
        Assert.Equal(0, holder.transform.position.z);
    }

    [Fact]
    public void KoScreenGoesAfterEightScaledTicks() {
        Begin();
        GameObject go = Obj("ko", null, typeof(koScreen));
        Obj("skew1", go);
        GameObject banner = Obj("banner", go);
        Obj("white", banner, typeof(tk2dClippedSprite));
        // Enabling the KO screen switches it straight off again, and within 3 frames it is
        // parented to the camera.
        go.SetActive(true);
        Assert.False(go.activeSelf);
        Engine.Run(3);
        Assert.Equal(Cameraman.inst.transform, go.transform.parent);
        // The puppet time is halved, so the frame counts below run at that scale.
        GameMaster.allPlaysPuppet.time.timeScale = 0.5f;
        koScreen.inst.Show();
        Assert.True(UI.GetPage("WhiteFlash").isShown);
        Engine.Run(16);
        // After 16 frames the white clip's right edge is at 0 while the banner is still shown. The
        // banner is off 8 frames later.
        Assert.Equal(0, Get<tk2dClippedSprite>(go, "banner/white").clipTopRight.x);
        Assert.True(banner.activeSelf);
        Engine.Run(8);
        Assert.False(banner.activeSelf);
        // Six frames after that, the screen is destroyed and inst is cleared.
        Engine.Run(6);
        Assert.Null(koScreen.inst);
        Assert.False(go);
    }

    [Fact]
    public void HiddenUntilUnlockedOrAllBought() {
        Begin();
        GameObject go = Obj("timeAttack", null, typeof(HideIfNotYetUnlocked));
        GameObject inside = Obj("button", go);
        // availableVariable names a Progress field by string.
        Get<HideIfNotYetUnlocked>(go).availableVariable = "timeAttackOpen";
        go.SetActive(true);
        // The child stays off while the flag is false. Only re-enabling after the flag is set
        // shows it, so the check happens on enable.
        Assert.False(inside.activeSelf);
        SaveObject.Get<Progress>().timeAttackOpen = true;
        go.SetActive(false);
        go.SetActive(true);
        Assert.True(inside.activeSelf);
        // A HideWhenAllBought object deactivates on boughtAll.
        GameObject buy = new GameObject("buy", typeof(HideWhenAllBought));
        Master.caller.Call("boughtAll");
        Assert.False(buy.activeSelf);
    }

    /// <summary>
    /// Packs local position, z rotation, x and z scale and the sprite's red into one string, so one
    /// comparison shows whether any wiggle moved. Changes in y scale or x and y rotation are not
    /// captured.
    /// </summary>
    static string State(GameObject g) {
        Transform t = g.transform;
        Vector3 p = t.localPosition, r = t.localRotation.eulerAngles, s = t.localScale;
        return string.Join(",", p.x, p.y, p.z, r.z, s.x, s.z, Get<tk2dSprite>(g).color.r);
    }

    [Fact]
    public void WigglesLoopAndPauseWhenDisabled() {
        Begin();
        Type[] kinds = { typeof(UILoopColorWiggle), typeof(UILoopPositionWiggle), typeof(UILoopRotateWiggle), typeof(UILoopScaleWiggle), typeof(VisualWiggle) };
        GameObject[] gos = new GameObject[5];
        string[] was = new string[5];
        for (int i = 0; i < 5; i++) {
            gos[i] = Obj("w" + i, null, typeof(tk2dSprite), kinds[i]);
            // Only the four looping wigglers get a 0.5 second initialDelay; VisualWiggle has none.
            if (i < 4) Set(gos[i].GetComponent(kinds[i]), "initialDelay", 0.5f);
            // A local z of 5 is checked at the end to show the position wiggle keeps z.
            gos[i].transform.localPosition = new Vector3(0, 0, 5);
            gos[i].SetActive(true);
            was[i] = State(gos[i]);
        }
        // The second colour is set so the colour wiggle has a different target to move towards.
        Get<UILoopColorWiggle>(gos[0]).color2 = new Color(1, 0, 0, 1);
        // Twenty-nine frames must leave the four delayed wigglers untouched. VisualWiggle is not
        // checked here.
        Engine.Run(29);
        for (int i = 0; i < 4; i++) Assert.Equal(was[i], State(gos[i]));
        Engine.Run(20);
        // After 49 frames all five have changed. Each is then disabled and its state recorded.
        for (int i = 0; i < 5; i++) {
            Assert.NotEqual(was[i], State(gos[i]));
            gos[i].SetActive(false);
            was[i] = State(gos[i]);
        }
        // Twenty frames while disabled must change nothing. After re-enabling, five frames are
        // enough to move each again.
        Engine.Run(20);
        for (int i = 0; i < 5; i++) {
            Assert.Equal(was[i], State(gos[i]));
            gos[i].SetActive(true);
        }
        Engine.Run(5);
        for (int i = 0; i < 5; i++) Assert.NotEqual(was[i], State(gos[i]));
        Assert.Equal(5, gos[1].transform.localPosition.z);
    }

    [Fact]
    public void CenterMeCentresCountedRenderers() {
        Begin();
        // The row is parented under an active holder, so it is active from the start.
        GameObject row = Obj("row", new GameObject("holder"));
        Obj("a", row, typeof(Renderer));
        Obj("b", row, typeof(Renderer)).transform.localPosition = new Vector3(200, 100, 0);
        // skip and fx are excluded from the centre. Only a at (0, 0) and b at (200, 100) count,
        // giving a centre of (100, 50).
        Obj("skip", row, typeof(Renderer), typeof(DontCountWhenCenter)).transform.localPosition = new Vector3(1000, 0, 0);
        Obj("fx", row, typeof(Renderer), typeof(ParticleSystem)).transform.localPosition = new Vector3(-1000, 0, 0);
        CenterMe c = row.AddComponent<CenterMe>();
        // With a lerp of 0.5, the first frame moves halfway to (-100, -50), reaching (-50, -50).
        // The next frame reaches -75 on x.
        c.lerpPercent = 0.5f;
        // centerY is private and is set by reflection so y is centred too.
        Set(c, "centerY", true);
        Engine.Run(1);
        Assert.Equal(-50, row.transform.localPosition.x, 3);
        Assert.Equal(-50, row.transform.localPosition.y, 3);
        Engine.Run(1);
        Assert.Equal(-75, row.transform.localPosition.x, 3);
    }

    [Fact]
    public void HiDistanceShowsBestAndRises() {
        Begin();
        GameObject go = Obj("hi", null, typeof(HiDistance));
        HiDistance hi = Get<HiDistance>(go);
        hi.newRecordgo = Obj("new", go);
        hi.distance = Get<tk2dTextMesh>(Obj("d", go, typeof(tk2dTextMesh)));
        hi.distance2 = Get<tk2dTextMesh>(Obj("d2", go, typeof(tk2dTextMesh)));
        go.SetActive(true);
        Progress p = SaveObject.Get<Progress>();
        // Stored values are shown in hundredths, truncated, with a space between thousands: 123456
        // gives 1 234, 5000 gives 50, and 99999 gives 999.
        p.bestDistance = 123456; p.bestDistanceRift = 5000; p.bestDistanceTA = 99999;
        hi.ShowRecord();
        Assert.Equal("1 234m", hi.distance2.text);
        // Rift level 1 switches to the rift best, shown in distance.
        GameHelper.instance.riftLevel = 1;
        hi.ShowRecord();
        Assert.Equal("50m", hi.distance.text);
        // With time attack open and the run stopped by the stopwatch, the time-attack best is
        // shown and the new-record object appears.
        p.timeAttackOpen = true;
        MainChar.instance.stoppedByStopwatch = true;
        hi.ShowNewRecord();
        Assert.Equal("999m", hi.distance2.text);
        Assert.True(hi.newRecordgo.activeSelf);
        // The display rises to 100 to 200 above the camera within 60 frames. After beginDebrief it
        // goes above y = 500.
        Engine.Run(60);
        Assert.InRange(go.transform.position.y - Cameraman.inst.transform.position.y, 100, 200);
        GameMaster.caller.Call("beginDebrief");
        Engine.Run(60);
        Assert.True(go.transform.position.y > 500);
    }

    [Fact]
    public void SmallBehaviours() {
        Begin();
        // With reverseScreen set, FlipOnEnable places the object at (83, 59, 183) as soon as it is
        // created.
        GameHelper.instance.reverseScreen = true;
        GameObject flip = new GameObject("flip", typeof(FlipOnEnable));
        Assert.Equal(new Vector3(83, 59, 183), flip.transform.localPosition);
        GameObject follow = new GameObject("follow", typeof(FollowCam), typeof(tk2dTextMesh), typeof(FrameCounter));
        // FollowCam copies GameHelper's x and y and keeps its own z of 7.
        follow.transform.position = new Vector3(0, 0, 7);
        GameObject hand = Obj("hand", new GameObject("drag", typeof(Puppet)), typeof(ClickAndDragDisplay));
        GameObject ender = new GameObject("ender", typeof(Puppet), typeof(tk2dSpriteAnimator), typeof(CharForEnding));
        float heroX = MainChar.instance.transform.position.x;
        // InstantiateMe(2) starts the slide clip.
        Get<CharForEnding>(ender).InstantiateMe(2);
        Assert.Equal("finishOnGroundSlide", Get<tk2dSpriteAnimator>(ender).CurrentClipName);
        GameHelper.instance.transform.position = new Vector3(10, 20, 0);
        Engine.Run(16);
        Assert.Equal(new Vector3(10, 20, 7), follow.transform.position);
        // The first text line, after its first five characters, must parse as a frame rate between
        // 59.9 and 60.1.
        Assert.InRange(float.Parse(Get<tk2dTextMesh>(follow).text.Split('\n')[0].Substring(5)), 59.9f, 60.1f);
        // After 99 frames the ending character is 600 to the right of the hero's earlier x and has
        // switched to finishOnGround.
        Engine.Run(83);
        Assert.Equal(heroX + 600, ender.transform.position.x, 2);
        Assert.Equal("finishOnGround", Get<tk2dSpriteAnimator>(ender).CurrentClipName);
        // The drag hand sits between -199 and -1 on x, at y = 0.
        Assert.InRange(hand.transform.localPosition.x, -199, -1);
        Assert.Equal(0, hand.transform.localPosition.y, 2);
        GameObject quad = new GameObject("quad", typeof(Renderer));
        // A quad scaled 500 by 300 gets a _CakeTex of 100 by 60, one fifth of each side.
        quad.transform.localScale = new Vector3(500, 300, 1);
        GameObject cam = Obj("charCam", null, typeof(Camera), typeof(CharDisplay));
        Get<CharDisplay>(cam).tr = quad.transform;
        cam.SetActive(true);
        Texture tex = Get<Renderer>(quad).material.GetTexture("_CakeTex");
        Assert.Equal(60, tex.height);
        Assert.Equal(100, tex.width);
        // Disabling the camera destroys the texture, which then compares false in Unity.
        cam.SetActive(false);
        Assert.False(tex);
        GameObject scenes = new GameObject("scenes", typeof(GAFSceneController));
        // RunDemoScene loads Demo. A release of button 0 and one frame bring back Main.
        Get<GAFSceneController>(scenes).RunDemoScene("Demo");
        Assert.Equal("Demo", Application.loadedLevelName);
        Input.ReleaseMouseButton(0);
        Engine.Run(1);
        Assert.Equal("Main", Application.loadedLevelName);
    }
}
