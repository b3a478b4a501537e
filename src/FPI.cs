using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The first scene's main interface controller and the start of the game: it initializes the game
/// and the real-time clock, holds the pinata lottery and runs what the buttons name.
/// </summary>
public class FPI : MonoBehaviour {
    public static FPI inst;

    /// <summary>
    /// The live pinata odds, filled from Loto's base list.
    /// </summary>
    public static List<Vector2> bonusPercentAppear;

    /// <summary>
    /// Seconds a flash sale lasts.
    /// </summary>
    public static float saleLength = 1800;

    public Loto loto = new Loto();
    public bool blockNextDebrief;

    void Awake() {
        inst = this;
        Master.MandatoryInitialize();
        RealTimeClock.Initialize();
    }

    /// <summary>
    /// The back key (Android's back button) goes to the shown pages' return reactions.
    /// </summary>
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape))
            Master.caller.Echo("return");
    }

    public static bool shopShown {
        get {
            UIPage shop = UI.GetPage("sc_shop");
            return shop != null && shop.isShown;
        }
    }

    public static void UpdateConsumableDisplay() {
        foreach (ConsumableButton button in UI.GetPage("sc_shop", true).GetComponentsInChildren<ConsumableButton>(true))
            button.UpdateMe();
    }

    /// <summary>
    /// FlashSale picks the product two ticks after preloading the buy page; the sale opens on the
    /// tick after, when one was picked.
    /// </summary>
    public static void EnterFlashSale() {
        FlashSale.DecideForADiscount();
        PuppetMaster.WaitToDo(() => {
            if (SaveObject.Get<Progress>().currentSale != null) {
                SaveObject.Get<Progress>().wasInSale = true;
                SaveObject.Get<Times>().saleFinish = saleLength;
                SaveObject.Get<Times>().lastSaleFinishUpdate = SaveObject.Get<Times>().now;
            }
        }, 3);
    }

    public static void FinishSale() {
        FlashSale.FinishSale();
    }

    /// <summary>
    /// True when every product of the buy page has been bought.
    /// </summary>
    public static bool boughtAll() {
        foreach (BuyWithMoneyButton button in UI.GetPage("sc_BuyWithMoney", true).GetComponentsInChildren<BuyWithMoneyButton>(true))
            if (!SaveObject.Get<Progress>().bought.Contains(button.myBuy))
                return false;
        return true;
    }

    public static Progress RealProgress() {
        return SaveObject.Get<Progress>();
    }

    /// <summary>
    /// The first call opens sc_pinata; the second sets the pinata up on the shown page. Double money
    /// waits until the pinata ends.
    /// </summary>
    public void BeginPinataBought(bool super) {
        RealTimeClock.stopDoublemoneyDecrease = true;
        loto.BeginPinata(super);
        loto.BeginPinata(super);
    }

    public void pinataButton(UIItem button) {
        loto.HitPinata();
    }

    public void pinataContinue(UIItem button) {
        loto.FinishFinishPinata();
    }

    public void HideMe(UIItem item) {
        ((UIPage)item).Hide();
    }

    public void DecideNextDebriefScreen(UIItem from) {
        if (!blockNextDebrief)
            Master.caller.Call("beginDebrief");
    }

    /// <summary>
    /// Turns the card edge-on, flips it there, and turns it back.
    /// </summary>
    public void CardFlip(UIDebriefCard card) {
        Transform t = card.transform;
        Vector3 scale = t.localScale;
        t.DOScale(new Vector3(0, scale.y, scale.z), 0.15f).SetEase(Ease.InQuad).OnComplete(() => {
            card.SendMessage("FlipTransition");
            t.DOScale(scale, 0.15f).SetEase(Ease.OutQuad);
        });
    }

    public void Flash() {
        UI.GetPage("WhiteFlash", true).Show(false, true);
    }
}
