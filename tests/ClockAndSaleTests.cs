/*
 * Checks the real-time clock, the pinata timer, the double-money countdown and the flash-sale
 * rotation on a launched game. Each test starts a save and the start scene through Play. It then
 * pushes saved timestamps in Times or flags in Progress into the past or future, and lets Engine
 * run frames or pause events so the game code catches up. Events the game raises are counted by
 * listening on Master.caller. A small tab component records the Select messages the sale marker
 * sends.
 */
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class ClockAndSaleTests {
    /// <summary>
    /// Both properties call SaveObject.Get on every access instead of caching, so they follow
    /// whatever object the save holds after a relaunch or a reload.
    /// </summary>
    static Times T { get { return SaveObject.Get<Times>(); } }
    static Progress P { get { return SaveObject.Get<Progress>(); } }

    /// <summary>
    /// Plays the tab button that the marker sits on: it records the "Select" the marker sends.
    /// </summary>
    class Tab : MonoBehaviour {
        public int selects;
        /// <summary>
        /// The flag is ignored; only the number of calls is checked.
        /// </summary>
        void Select(bool instant) { selects++; }
    }

    [Fact]
    public void PinataTimerCountsDownEachSecondAndGivesOnePinataAfterALongAbsence() {
        Play.Launch();
        Play.StartScene();
        // -1 means no UpdatePinataTime event has arrived yet.
        float left = -1;
        Master.caller.Listen<float>("UpdatePinataTime", s => left = s);
        // The pinata is marked not ready, yet the first minute of frames must still send no
        // UpdatePinataTime.
        T.pinataReady = false;
        Engine.Run(60);
        Assert.Equal(-1, left);

        // Chest level 2 is asserted to give a chestMax of 5000.
        P.chestLevel = 2;
        Assert.Equal(5000, RealTimeClock.chestMax);
        // A last tick of zero makes the elapsed time huge. After 120 frames, the reported value
        // must lie between 4 and 5, one more notification cancel must have happened, and the
        // pinata must still not be ready.
        T.lastPinataTick = 0;
        int cancels = NotificationManager.cancelCount;
        Engine.Run(120);
        Assert.InRange(left, 4, 5);
        Assert.Equal(cancels + 1, NotificationManager.cancelCount);
        Assert.False(T.pinataReady);

        // After the last tick moves ten hours back, one minute of frames makes the pinata ready.
        // lastPinataTick is then asserted to sit only 3590 to 3600 seconds before now, not ten
        // hours.
        T.lastPinataTick -= 10 * 3600;
        Engine.Run(60);
        Assert.True(T.pinataReady);
        Assert.InRange(T.now - T.lastPinataTick, 3590, 3600);

        // The save is written and read back from "_save_", so the pause checks below run on
        // reloaded data.
        SaveObject.Save();
        SaveObject.Initialize("_save_");
        T.lastPinataTick -= 3600;
        left = -1;
        // Unpausing must report nothing. Pausing must report a value within five seconds of 3600,
        // the hour just taken off lastPinataTick.
        Engine.ApplicationPause(false);
        Assert.Equal(-1, left);
        Engine.ApplicationPause(true);
        Assert.InRange(left, 3595, 3605);
    }

    [Fact]
    public void AtStartTheClockResetsAFarTickAndCatchesUpTheTimeAway() {
        // The folder is kept so each relaunch in the loop reopens the same save.
        string folder = Play.Launch();
        Play.StartScene();
        // On a fresh start, the pinata is asserted ready and lastPinataTick is asserted to be
        // exactly three hours before lastSaleFinishUpdate, which is also the asserted value of
        // lastDoubleMoneyUpdate.
        Assert.True(T.pinataReady);
        Assert.Equal(T.lastSaleFinishUpdate - 3 * 3600, T.lastPinataTick);
        Assert.Equal(T.lastSaleFinishUpdate, T.lastDoubleMoneyUpdate);

        // The entries are read in pairs of stored wait and expected wait after a relaunch: 1000
        // becomes 910 to 909, and 200 becomes 180 to 179.
        float[] waits = { 1000, 910, 200, 180 };
        // i steps by two, so waits[i] is the value stored and waits[i + 1] the value expected.
        for (int i = 0; i < 4; i += 2) {
            P.flashUnlocked = true;
            T.nextSale = waits[i];
            T.lastNextSaleUpdate = T.now - 3600;
            P.wasInSale = true;
            P.currentSale = "t10_starter";
            // A sale with 10 seconds left that was last updated 100 seconds ago must be over after
            // the relaunch: wasInSale is cleared and currentSale is null.
            T.saleFinish = 10;
            T.lastSaleFinishUpdate = T.now - 100;
            SaveObject.Save();
            Play.Launch(folder);
            Play.StartScene();
            Assert.InRange(T.nextSale, waits[i + 1] - 1, waits[i + 1]);
            Assert.False(P.wasInSale);
            Assert.Null(P.currentSale);
        }
    }

    [Fact]
    public void DoubleMoneyAddsItsMinutesAndTheClockCountsThemDown() {
        Play.Launch();
        Play.StartScene();
        int begun = 0, finished = 0;
        // begun counts doubleMoneyBegin events and finished counts DoubleMoneyFinished events.
        Master.caller.Listen("doubleMoneyBegin", () => begun++);
        Master.caller.Listen("DoubleMoneyFinished", () => finished++);
        // The time left starts negative. The session must replace it with exactly 2 * 60 *
        // cashDoublerTime, fire doubleMoneyBegin twice for the two pending uses, and clear
        // willDoubleMoney.
        P.willDoubleMoney = 2;
        T.doubleMoneyTimeLeft = -5;
        Master.caller.Call("newGameplaySession");
        Assert.True(GameMaster.ingame);
        Assert.Equal(2 * 60 * CharacterStats.cashDoublerTime, T.doubleMoneyTimeLeft);
        Assert.Equal(2, begun);
        Assert.Equal(0, P.willDoubleMoney);
        // Once the pending uses are spent, a second session after the debrief must fire no further
        // begin.
        Master.caller.Call("beginDebrief");
        Assert.False(GameMaster.ingame);
        Master.caller.Call("newGameplaySession");
        Assert.Equal(2, begun);

        UIPage shop = UI.GetPage("sc_shop", true);
        shop.Show();
        P.chiliBomb = 4;
        // With the shop open, 100 seconds taken off the last update must leave 1695 to 1700
        // seconds, and the shop must show the chili bomb count.
        T.lastDoubleMoneyUpdate = T.now - 100;
        Engine.Run(60);
        Assert.InRange(T.doubleMoneyTimeLeft, 1695, 1700);
        Assert.Equal("4", shop.transform.Find("chiliBomb").GetComponent<tk2dTextMesh>().text);

        // While a pinata purchase is open, another 100 seconds back must not lower the time left,
        // so the countdown holds there. Continuing the pinata must not finish the double money.
        FPI.inst.BeginPinataBought(false);
        T.lastDoubleMoneyUpdate = T.now - 100;
        Engine.Run(60);
        Assert.InRange(T.doubleMoneyTimeLeft, 1695, 1700);
        FPI.inst.pinataContinue(null);
        Assert.Equal(0, finished);

        // 1800 seconds back uses up the rest and fires exactly one DoubleMoneyFinished.
        T.lastDoubleMoneyUpdate = T.now - 1800;
        Engine.Run(60);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void FlashSaleOpensWhenTheWaitRunsOutAndEndsAtTheNextSessionAfterItsLength() {
        Play.Launch();
        Play.StartScene();
        P.flashUnlocked = true;
        // A 5-second wait last updated 10 seconds ago has run out. After 65 frames the next wait
        // must be reset to between 3000 and 4140, a sale must be running, and its product must be
        // listed in flashSold.
        T.nextSale = 5;
        T.lastNextSaleUpdate = T.now - 10;
        T.lastSaleFinishUpdate = T.now - 3600;
        Engine.Run(65);
        Assert.InRange(T.nextSale, 3000, 4140);
        Assert.True(P.wasInSale);
        Assert.Contains(P.currentSale, T.flashSold);
        Engine.Run(60);
        // The second minute of frames must set saleFinish to within five seconds of saleLength.
        Assert.InRange(T.saleFinish, FPI.saleLength - 5, FPI.saleLength);

        // Moving the finish update back by the full length ends the time, but wasInSale stays set
        // until the next gameplay session clears it together with currentSale.
        T.lastSaleFinishUpdate -= FPI.saleLength;
        Engine.Run(60);
        Assert.True(P.wasInSale);
        Master.caller.Call("newGameplaySession");
        Assert.False(P.wasInSale);
        Assert.Null(P.currentSale);
    }

    [Fact]
    public void SaleChoiceTakesEachUnsoldShopProductOnceThenStartsOver() {
        Play.Launch();
        Play.StartScene();
        P.wasInSale = true;
        P.currentSale = "t10_starter";
        // checkSale on a stale sale clears both fields.
        FlashSale.checkSale();
        Assert.Null(P.currentSale);
        Assert.False(P.wasInSale);

        // The first choice is one of the two unsold products. flashSold is then asserted to be
        // t30_everything followed by that choice.
        FlashSale.DecideForADiscount();
        Engine.Run(3);
        string first = P.currentSale;
        Assert.Contains(first, new[] { "t10_starter", "t20_bundle" });
        Assert.Equal(new[] { "t30_everything", first }, T.flashSold);
        // The next check must take the other unsold product.
        FlashSale.checkSale();
        Assert.Contains(P.currentSale, new[] { "t10_starter", "t20_bundle" });
        Assert.NotEqual(first, P.currentSale);
        // With every product now taken, the third check starts over: flashSold again holds
        // t30_everything plus one new pick, and that pick is never t30_everything.
        FlashSale.checkSale();
        Assert.Equal(new[] { "t30_everything", P.currentSale }, T.flashSold);
        Assert.NotEqual("t30_everything", P.currentSale);

        // After two FinishSale calls, a session clears the sale. A currentSale set without
        // wasInSale survives the next session unchanged.
        FPI.FinishSale();
        FPI.FinishSale();
        Master.caller.Call("newGameplaySession");
        Assert.Null(P.currentSale);
        P.currentSale = "t10_starter";
        Master.caller.Call("newGameplaySession");
        Assert.Equal("t10_starter", P.currentSale);
    }

    /// <summary>
    /// Builds a tab the marker component sits on. The tab stays inactive while the private
    /// pageToCheck is filled by reflection, then is activated, so the marker's enable-time check
    /// already sees the page. The myFlash child is the object the marker switches on or off.
    /// </summary>
    static GameObject Marker(UIPage page) {
        GameObject tab = new GameObject("tab");
        tab.SetActive(false);
        new GameObject("myFlash").transform.parent = tab.transform;
        tab.AddComponent<Tab>();
        typeof(CheckMeIfIHaveFlashSale).GetField("pageToCheck", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(tab.AddComponent<CheckMeIfIHaveFlashSale>(), page);
        tab.SetActive(true);
        return tab;
    }

    [Fact]
    public void SaleMarkerShowsOnTheTabWhosePageHoldsTheSale() {
        Play.Launch();
        Play.StartScene();
        P.wasInSale = true;
        P.currentSale = "t30_everything";
        // The sc_BuyWithMoney pages are loaded first so the section page can be fetched.
        UI.PreloadPage("sc_BuyWithMoney");
        // When the section 4 page does not hold t30_everything, the flash stays hidden and no
        // Select is sent.
        GameObject section4 = Marker(UI.GetPage("sc_BuyWithMoneySection4"));
        Assert.False(section4.transform.Find("myFlash").gameObject.activeSelf);
        Assert.Equal(0, section4.GetComponent<Tab>().selects);

        // The tab for sc_BuyWithMoney, whose page holds t20_bundle, shows the flash and is
        // selected once.
        P.currentSale = "t20_bundle";
        GameObject tab = Marker(UI.GetPage("sc_BuyWithMoney"));
        Assert.True(tab.transform.Find("myFlash").gameObject.activeSelf);
        Assert.Equal(1, tab.GetComponent<Tab>().selects);
        // Re-enabling the tab with a product no page holds hides the flash again without sending
        // another Select.
        tab.SetActive(false);
        P.currentSale = "t40_other";
        tab.SetActive(true);
        Assert.False(tab.transform.Find("myFlash").gameObject.activeSelf);
        Assert.Equal(1, tab.GetComponent<Tab>().selects);
    }

    [Fact]
    public void SaleCountdownShowsTheTimeLeftBetweenTheTranslatedTerms() {
        Play.Launch();
        Play.StartScene();
        GameObject text = new GameObject("saleTime", typeof(tk2dTextMesh), typeof(FlashSaleUpdateTextWithTime));
        // 65.9 seconds is shown as whole seconds: 65 becomes 1:05, placed between the two
        // translated phrases.
        T.saleFinish = 65.9f;
        Engine.Step();
        Assert.Equal("SALE ENDS IN 1:05 DON'T MISS IT!", text.GetComponent<tk2dTextMesh>().text);
        // At zero, only the bare 0:00 is shown, without the surrounding phrases.
        T.saleFinish = 0;
        Engine.Step();
        Assert.Equal("0:00", text.GetComponent<tk2dTextMesh>().text);
    }
}
