/*
 * Tests the pinata flow: a purchase opens the pinata pages, taps on the hit button count toward a
 * bust that deals prize cards, and Continue closes the pages and opens any queued pinatas. It also
 * tests how Loto's odds table filters and reshapes prize draws. Open launches, builds the start
 * scene, stores the pinata counts and begins a purchase. Tap presses a button and steps the engine
 * once per press. Tests that check exact prizes seed Unity's Random just before the draw.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PinataTests {
    static string folder;

    /// <summary>
    /// nP and nSP are stored before the purchase begins, because a bust spends from them.
    /// </summary>
    static Loto Open(bool super, int nP, int nSP) {
        folder = Play.Launch();
        Play.StartScene();
        SaveObject.Get<KongStats>().nP = nP;
        SaveObject.Get<KongStats>().nSP = nSP;
        FPI.inst.BeginPinataBought(super);
        return FPI.inst.loto;
    }

    static void Tap(string button, int times = 1) {
        while (times-- > 0) {
            // Each press is followed by one engine step so the effects of the tap play out before
            // the next press.
            UI.GetButton(button).SendMessage("OnMouseDown");
            Engine.Step();
        }
    }

    static PinataCard[] Cards() {
        return UI.GetPage("sc_pinata").GetComponentsInChildren<PinataCard>();
    }

    [Fact]
    public void BeginPinataBoughtOpensThePageThenSetsItUp() {
        Loto loto = Open(false, 1, 0);
        Assert.True(UI.GetPage("sc_pinata").isShown);
        Assert.True(UI.GetPage("pinata").isShown);
        // No cards exist and Continue stays hidden until a bust.
        Assert.Empty(Cards());
        UIButton hit = UI.GetButton("pinataButton");
        Assert.True(hit.available && hit.gameObject.activeInHierarchy);
        Assert.False(UI.GetButton("pinataContinue").gameObject.activeSelf);
        Assert.Equal(0, loto.numHits);
        // A new pinata starts with 0 hits and a time of 180.
        Assert.Equal(180, loto.time);
        Assert.False(Loto.isSuper);
    }

    [Fact]
    public void EachTapHitsThePinataAndTheEighthBustsIt() {
        Loto loto = Open(false, 1, 0);
        AudioController.played.Clear();
        // With the mouse at (256, 192), the BigSmack effect is expected at the negated point with
        // depth -1400.
        Input.mousePosition = new Vector3(256, 192, 0);
        Tap("pinataButton", 7);
        Assert.Equal(7, AudioController.played.FindAll(s => s == "PinataShake").Count);
        Assert.Equal(new Vector3(-256, -192, -1400), GameObject.Find("BigSmack").transform.position);
        Assert.Empty(Cards());

        // Two more taps give eight hits, not nine. The eighth busts the pinata and makes the
        // button unavailable, so the ninth press does not count.
        Tap("pinataButton", 2);
        Assert.Equal(8, loto.numHits);
        Assert.Contains("PinataBust", AudioController.played);
        // A regular bust deals four cards and spends the only stored regular pinata.
        Assert.Equal(4, Cards().Length);
        Assert.Equal(0, SaveObject.Get<KongStats>().nP);
        Assert.False(UI.GetButton("pinataButton").available);
        Assert.True(UI.GetButton("pinataContinue").gameObject.activeInHierarchy);
    }

    [Fact]
    public void ASuperBustDealsSevenCardsAndGivesWhatTheyShow() {
        Loto loto = Open(true, 1, 1);
        Progress p = SaveObject.Get<Progress>();
        p.candiesTotal = 5;
        Tap("pinataButton", 7);
        // Seeding just before the busting tap fixes which seven prizes come out.
        Random.InitState(327);
        Tap("pinataButton");
        Transform page = UI.GetPage("sc_pinata").transform;
        PinataCard[] cards = Cards();
        // Cards start at most 40 above bonusPlaceStart. After 30 steps card i sits on bonusPlace
        // 4+i, and no two cards share a place.
        foreach (PinataCard c in cards)
            Assert.InRange(c.transform.position.y - page.Find("bonusPlaceStart").position.y, 0, 40);
        Engine.Run(30);
        for (int i = 0; i < 7; i++) {
            Assert.Equal(page.Find("bonusPlace" + (4 + i)).position, cards[i].transform.position);
            Assert.Equal(i, System.Array.FindIndex(cards, c => c.transform.position == cards[i].transform.position));
        }

        // prevPrizes lists the drawn values in card order. Each card's sprite and the Progress
        // changes below are what those seven prizes give.
        Assert.Equal(new List<float> { 0.75f, 0.75f, 4, 0.1f, 0.99f, 0.2f, 0.1f }, loto.prevPrizes);
        string[] shown = { "discount", "twiceMoney", "fuelFajita", "coins", "shard", "coins", "coins" };
        for (int i = 0; i < 7; i++)
            Assert.Equal("pinata_card_" + shown[i], cards[i].GetComponent<tk2dSprite>().spriteName);
        Assert.Equal(4, p.money);
        Assert.Equal(1, p.fuelFajita);
        Assert.Equal(1, p.willDoubleMoney);
        Assert.Equal(0.75f, p.discounts["chestLevel"]);
        Assert.Equal("chestLevel -25%", cards[0].GetComponent<tk2dTextMesh>().text);
        Assert.Equal(1, p.shards);
        Assert.Equal(0, SaveObject.Get<KongStats>().nSP);
        // A super bust spends the super pinata and leaves the regular one.
        Assert.Equal(1, SaveObject.Get<KongStats>().nP);
        Assert.Equal(1, MissionMaster2.counts["pinataOpened"]);
        // Reloading the save shows the shard was written to disk.
        SaveObject.Initialize("_save_");
        Assert.Equal(1, SaveObject.Get<Progress>().shards);
    }

    [Fact]
    public void ASuperWithNoSuperLeftSpendsARegularAndSpecialEventsSkipTheSave() {
        folder = Play.Launch();
        Play.StartScene();
        // With sp set and no super pinata left, a plain purchase still busts into seven cards and
        // spends the regular pinata.
        SaveObject.Get<KongStats>().sp = true;
        SaveObject.Get<KongStats>().nP = 1;
        GameMaster.ingame = true;
        // A special event recorded while in game keeps the save file out of the launch folder.
        GameMaster.playerStats.specialEvents.Add(SpecialEvent.FirstPogoHit);
        FPI.inst.BeginPinataBought(false);
        Tap("pinataButton", 8);
        Assert.Equal(7, Cards().Length);
        Assert.Equal(0, SaveObject.Get<KongStats>().nP);
        Assert.False(File.Exists(Path.Combine(folder, "_save_")));
    }

    [Fact]
    public void PrizeOddsFilterTheDrawAndReshapeAfterEachOne() {
        Play.Launch();
        Play.StartScene();
        Loto loto = FPI.inst.loto;
        Progress p = SaveObject.Get<Progress>();
        Random.InitState(3);
        // The regular pool yields 0.1, 0.75 and 5, but not 0.99.
        List<float> drawn = Draws(loto, false);
        Assert.Contains(0.1f, drawn);
        Assert.Contains(0.75f, drawn);
        Assert.Contains(5f, drawn);
        Assert.DoesNotContain(0.99f, drawn);
        p.candiesTotal = 1;
        // With candies and noDiscount, the draws include 0.99 and 2 and nothing below 0.9.
        drawn = Draws(loto, true);
        Assert.Contains(0.99f, drawn);
        Assert.Contains(2f, drawn);
        Assert.True(drawn.TrueForAll(x => x >= 0.9f));
        p.firstLaunch = true;
        // On first launch with an extra entry of weight 3, only 0.99 and 1 come out.
        Loto.AddItemInLoto(new Vector2(1, 3));
        drawn = Draws(loto, true);
        drawn.Sort();
        Assert.Equal(new List<float> { 0.99f, 1 }, drawn);
        p.candiesTotal = 0;
        Assert.Equal(1, loto.GetPrizeAndIncrementOthers(true).x);
        // The extra entry is removed again at index 9.
        Loto.bonusPercentAppear.RemoveAt(9);

        // The cleared odds table is rebuilt by the next draw.
        FPI.bonusPercentAppear = null;
        p.firstLaunch = false;
        int coins = 0;
        for (int i = 0; i < 1000; i++)
            if (loto.GetAPrize().x == 0.1f) coins++;
        // Coins make up roughly 28% of 1000 draws.
        Assert.InRange(coins, 250, 310);

        List<Vector2> odds = FPI.bonusPercentAppear;
        Random.InitState(4);
        // Seed 4 draws coins at weight 28; afterwards coins sit at 21 and index 1 has risen to
        // 21.65. A weight forced to 1000 comes back as 28 after the next draw.
        Assert.Equal(new Vector2(0.1f, 28), loto.GetPrizeAndIncrementOthers());
        Assert.Equal(21, odds[0].y);
        Assert.Equal(21.65f, odds[1].y, 3);
        odds[0] = new Vector2(0.1f, 1000);
        loto.GetPrizeAndIncrementOthers();
        Assert.Equal(28, odds[0].y);

        FPI.bonusPercentAppear = null;
        Random.InitState(5);
        // GetXPrizes(3) with seed 5 matches three single draws from the same seed, in reverse
        // order.
        Vector2[] three = loto.GetXPrizes(3);
        FPI.bonusPercentAppear = null;
        Random.InitState(5);
        for (int i = 2; i >= 0; i--)
            Assert.Equal(loto.GetPrizeAndIncrementOthers(), three[i]);
    }

    /// <summary>
    /// Collects the distinct prize values seen in 300 draws, in order of first appearance, without
    /// counts.
    /// </summary>
    static List<float> Draws(Loto loto, bool noDiscount) {
        List<float> drawn = new List<float>();
        for (int i = 0; i < 300; i++) {
            float x = loto.GetAPrize(noDiscount).x;
            if (!drawn.Contains(x)) drawn.Add(x);
        }
        return drawn;
    }

    [Fact]
    public void ContinueEndsThePinataAndOpensTheQueuedOnesRegularFirst() {
        // Two regular and one super are queued: rounds 0 and 1 are regular and round 2 is the
        // super.
        Loto loto = Open(false, 2, 1);
        int updates = 0, ends = 0;
        Master.caller.Listen("shopUpdated", () => updates++);
        loto.finishPinataCallback = () => ends++;
        AudioController.SetCategoryVolume("BGM", 0.2f);
        UI.GetPage("sc_shop").Show();
        for (int round = 0; round < 3; round++) {
            Assert.Equal(round == 2, Loto.isSuper);
            Tap("pinataButton", 8);
            Assert.Equal(round == 2 ? 7 : 4, Cards().Length);
            // The shop's chiliBomb label must show the round number, refreshed by the shopUpdated
            // broadcast that follows Continue.
            SaveObject.Get<Progress>().chiliBomb = round;
            Tap("pinataContinue");
            Assert.False(UI.GetPage("sc_pinata").isShown || UI.GetPage("pinata").isShown);
            Assert.Equal(round + 1, updates);
            Assert.Equal(round.ToString(), UI.GetButton("chiliBomb").GetComponent<tk2dTextMesh>().text);
            // Control is blocked right after Continue. 20 steps later the next queued pinata
            // shows, except after the last one.
            Assert.False(UIControl.canControl);
            Engine.Run(20);
            Assert.Equal(round < 2, UI.GetPage("sc_pinata").isShown);
        }
        // The finish callback fires once, after the last pinata; BGM is back at 1 and control is
        // restored.
        Assert.Equal(1, ends);
        Assert.Equal(1, AudioController.GetCategoryVolume("BGM"));
        Assert.True(UIControl.canControl);
    }

    [Fact]
    public void TheMessageTellsHitsAsPercentAndTimeInSeconds() {
        Loto loto = Open(false, 1, 0);
        // Time is shown in sixtieths cut to one decimal: 180 gives 3.0 and 95 gives 1.5 (95/60 =
        // 1.58). Three hits read as 3%.
        Assert.Equal("0% CHANCES TO GET SECOND REWARD IN\n3.0SECONDS", loto.GetWholeMessage());
        Tap("pinataButton", 3);
        loto.time = 95;
        Assert.Equal("3% CHANCES TO GET SECOND REWARD IN\n1.5SECONDS", loto.GetWholeMessage());
    }

    [Fact]
    public void AConsumableButtonBuysOneWhenThereIsMoneyEnough() {
        Play.Launch();
        Play.StartScene();
        UI.GetPage("sc_shop", true).Show();
        Progress p = SaveObject.Get<Progress>();
        p.money = 700;
        UIButton chili = UI.GetButton("chiliBomb");
        // Two presses with 700 money buy only one bomb, leaving 200.
        chili.SendMessage("OnMouseDown");
        chili.SendMessage("OnMouseDown");
        Assert.Equal(200, p.money);
        Assert.Equal(1, p.chiliBomb);
        Assert.Equal("1", chili.GetComponent<tk2dTextMesh>().text);
        // Echo gathers the ShopItems that answer the given message.
        Assert.Equal(new ShopItem[] { chili.GetComponent<ConsumableButton>() }, Master.caller.Echo<ShopItem>("chiliBomb"));
        UIButton chest = UI.GetButton("chestLevel");
        Assert.Equal(new ShopItem[] { chest.GetComponent<ShopItem>() }, Master.caller.Echo<ShopItem>("getAvailableDiscounts"));

        float left = -1;
        Master.caller.Listen<float>("UpdatePinataTime", s => left = s);
        // With a .75 chestLevel discount, three presses from 1751 buy two levels and leave 1.
        ShopItem.AddDiscount("chestLevel", 0.75f);
        p.money = 1751;
        for (int i = 0; i < 3; i++)
            chest.SendMessage("OnMouseDown");
        Assert.Equal(1, p.money);
        Assert.Equal(2, p.chestLevel);
        // A purchase leads to an UpdatePinataTime broadcast with a positive time within 120 steps.
        Engine.Run(120);
        Assert.True(left > 0);
        // At level 10 a press buys nothing, even with 5000 money.
        p.chestLevel = 10;
        p.money = 5000;
        chest.SendMessage("OnMouseDown");
        Assert.Equal(10, p.chestLevel);
    }
}
