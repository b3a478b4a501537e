/*
 * Exercises the Facebook friend entries, the Facebook example menus, the coroutine host objects,
 * SystemTime and the DOTween helper extensions, each through a freshly launched game. Engine.Step
 * and Engine.Run advance whole frames, so each assertion after a step reads state that one or more
 * frames of updates have produced. Menus are driven by setting MenuBase.pressed and stepping once,
 * and their results are read back from LogView.lines.
 */
using System;
using System.Collections;
using System.Threading;
using DG.Tweening;
using Facebook.Unity;
using Facebook.Unity.Example;
using UnityEngine;
using Xunit;

public class SocialAndHelperTests {
    [Fact]
    public void FriendFacesLoadThroughFacebookForEveryWaitingRowAndUnusedOnesGoAtThirty() {
        Play.Launch();
        FacebookEntry.shownEntries.Clear();
        FacebookEntry.defaultFace = new Texture2D(64, 64);
        FacebookEntry me = new FacebookEntry("me", "1234567", "1");
        me.SetScore(5);
        // The score string is the constructor's digits grouped by threes with spaces.
        Assert.Equal("1 234 567", me.score);
        SpriteRenderer a = new GameObject("a").AddComponent<SpriteRenderer>();
        SpriteRenderer b = new GameObject("b").AddComponent<SpriteRenderer>();
        // Both renderers ask for the face before it has loaded, so both start on defaultFace and
        // must both switch to the loaded texture after one step.
        me.ShowFace(a);
        me.ShowFace(b);
        Assert.Same(FacebookEntry.defaultFace, a.sprite.texture);
        Engine.Step();
        Assert.Equal(128, me.face.width);
        Assert.Same(me.face, a.sprite.texture);
        Assert.Same(me.face, b.sprite.texture);

        GameObject original = new GameObject("row");
        GameObject row = me.GetGameObject(original);
        // A second call with the same original hands back the existing row rather than making
        // another.
        Assert.Same(row, me.GetGameObject(original));
        row.SetActive(false);
        row.SetActive(true);
        // Disabling and re-enabling the row counts as one showing.
        Assert.Equal(1, me.shown);
        FacebookEntry[] others = new FacebookEntry[29];
        // With me, this makes thirty entries. After the step, only me keeps its face, and one
        // Resources unload has run.
        for (int i = 0; i < 29; i++) {
            others[i] = new FacebookEntry("f", "x", "f" + i);
            others[i].ReadyFace();
        }
        Engine.Step();
        Assert.Equal("0", others[0].score);
        Assert.True(me.face);
        Assert.False(others[0].face);
        Assert.Single(FacebookEntry.shownEntries);
        Assert.Equal(1, Resources.unloadCount);
    }

    static MenuBase Menu(string name) {
        // Menu types are found by name in the assembly that holds FacebookEntry, under the example
        // namespace, and added to a new GameObject.
        Type type = typeof(FacebookEntry).Assembly.GetType("Facebook.Unity.Example." + name);
        return (MenuBase)new GameObject(name).AddComponent(type);
    }

    /// <summary>
    /// Returns the first log line written during the frame, not the last, or null when that frame
    /// logged nothing.
    /// </summary>
    static string Press(MenuBase menu, string button) {
        int n = LogView.lines.Count;
        MenuBase.pressed = button;
        Engine.Step();
        return LogView.lines.Count > n ? LogView.lines[n] : null;
    }

    [Fact]
    public void FacebookTestMenusReachTheStandInAndLogItsAnswers() {
        Play.Launch();
        Assert.Equal("Error Response: not logged in", Press(Menu("AccessTokenMenu"), "Refresh Access Token"));
        Assert.Equal("You may see results showing up at https://www.facebook.com/analytics/0", Press(Menu("AppEvents"), "Log FB App Event"));
        LoggedAppEvent logged = FB.loggedEvents[FB.loggedEvents.Count - 1];
        Assert.Equal("fb_mobile_achievement_unlocked", logged.name);
        Assert.Null(logged.valueToSum);
        MenuBase links = Menu("AppLinks");
        Assert.Equal("Empty Response", Press(links, "Get App Link"));
        // Off mobile the deferred link press logs nothing, yet pressed is still cleared after the
        // step.
        Assert.Null(Press(links, "Fetch Deferred App Link"));
        Assert.Null(MenuBase.pressed);
        Constants.IsMobile = true;
        try {
            Assert.Equal("Empty Response", Press(links, "Fetch Deferred App Link"));
        }
        finally {
            // Restored in finally so a failed assertion cannot leave later tests on the mobile
            // path.
            Constants.IsMobile = false;
        }
        // Set before the Pay menu is made, so it is in place when that menu runs.
        MenuBase.typed = "coins";
        MenuBase pay = Menu("Pay");
        Assert.Equal("Error Response: payment unavailable", Press(pay, "Call Pay"));
        Assert.Equal(pay.LastResponse, LogView.lines[LogView.lines.Count - 1]);
    }

    [Fact]
    public void CoroutineHostsAreOneHiddenObjectAndAreRemadeAfterDestroy() {
        Play.Launch();
        int ticks = 0;
        // Each call runs once immediately and then once per frame until its host is gone.
        IEnumerator Tick() {
            while (true) {
                ticks++;
                yield return null;
            }
        }
        I2.CoroutineManager.Start(Tick());
        I2.CoroutineManager.Start(Tick());
        GameObject host = GameObject.Find("_Coroutiner");
        Assert.Equal(HideFlags.HideAndDontSave, host.hideFlags);
        Engine.Run(2);
        // Two coroutines tick once at start and once in each of 2 frames: 2 + 2×2 = 6.
        Assert.Equal(6, ticks);
        GameObject.Destroy(host);
        Assert.Null(GameObject.Find("_Coroutiner"));
        I2.CoroutineManager.Start(Tick());
        Engine.Run(1);
        // The new coroutine ticks once at start and once in the frame, 6 + 2 = 8, so the two
        // started earlier stopped with the destroyed host.
        Assert.Equal(8, ticks);

        I2.Loc.CoroutineManager loc = I2.Loc.CoroutineManager.pInstance;
        Assert.Same(loc, I2.Loc.CoroutineManager.pInstance);
        Assert.Equal(HideFlags.HideAndDontSave, loc.gameObject.hideFlags);
        GameObject.Destroy(loc.gameObject);
        // A UnityEngine.Object converts to true only while alive, so this checks that a new live
        // instance was made.
        Assert.True(I2.Loc.CoroutineManager.pInstance);
        Assert.NotSame(loc, I2.Loc.CoroutineManager.pInstance);
    }

    [Fact]
    public void SystemTimeIsTheClockInSecondsCountedFromLaunch() {
        double since = SystemTime.timeSinceLaunch;
        // DateTime ticks are 100 ns, so multiplying by 1e-7 gives seconds to compare within one
        // second.
        Assert.InRange(SystemTime.time - DateTime.Now.Ticks * 1e-7, -1, 1);
        Thread.Sleep(50);
        // The lower bound sits below 50 ms to allow for timer resolution.
        Assert.InRange(SystemTime.timeSinceLaunch - since, 0.04, 10);
    }

    [Fact]
    public void TweenHelpersMoveTheirPropertyToTheEndOverTheTime() {
        Play.Launch();
        GameObject go = new GameObject("g", typeof(tk2dClippedSprite), typeof(tk2dTextMesh), typeof(Chronos.GlobalClock));
        tk2dClippedSprite clip = go.GetComponent<tk2dClippedSprite>();
        tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
        tk2dSprite tinted = new GameObject("u", typeof(ColorUnifier), typeof(tk2dSprite)).GetComponent<tk2dSprite>();
        tinted.GetComponent<ColorUnifier>().DOColor(Color.black, 1);
        go.GetComponent<Chronos.GlobalClock>().DOTimeScale(0, 1);
        clip.DOClipRight(0.25f, 1);
        clip.DOClipTop(0.5f, 1);
        clip.DOClipBottom(0.5f, 1);
        clip.DOSpriteColor(Color.clear, 1);
        clip.DOSpriteScale(new Vector3(2, 2, 2), 1);
        text.DOSpriteColor(Color.clear, 1);
        Tweener slowed = text.DOScale(new Vector3(2, 2, 2), 1);
        slowed.DOTimeScale(0.5f, 1);
        // Thirty frames are half of each one-second tween. DOTween's default OutQuad ease gives
        // progress 1 − 0.5² = 0.75. Starting from 1, x is 1 + (0.25 − 1) × 0.75 = 0.4375 and y is
        // 1 + (0.5 − 1) × 0.75 = 0.625.
        Engine.Run(30);
        Assert.Equal(0.4375, clip.clipTopRight.x, 2);
        Assert.Equal(0.625, clip.clipTopRight.y, 2);
        Engine.Run(31);
        Assert.Equal(new Vector2(0.25f, 0.5f), clip.clipTopRight);
        // DOClipBottom sets only the y of clipBottomLeft.
        Assert.Equal(new Vector2(0, 0.5f), clip.clipBottomLeft);
        Assert.Equal(Color.clear, clip.color);
        Assert.Equal(new Vector3(2, 2, 2), clip.scale);
        Assert.Equal(Color.clear, text.color);
        Assert.Equal(Color.black, tinted.color);
        Assert.Equal(0, go.GetComponent<Chronos.GlobalClock>().localTimeScale);
        Assert.Equal(0.5f, slowed.timeScale);
        // The scale tween's own time scale is being lowered, so it has not finished after the
        // second of frames that ends the others. It needs the further 120 frames below.
        Assert.True(slowed.IsActive());
        Engine.Run(120);
        Assert.Equal(new Vector3(2, 2, 2), text.scale);
    }
}
