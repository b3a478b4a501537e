/*
 * Runs a weighted prize draw and the pinata reward sequence built on it. Each prize-table entry
 * pairs a prize value (x) with a weight (y). The live weights sit in FPI.bonusPercentAppear and
 * are seeded from the static base table; every draw lowers the winner's weight and raises the
 * others. The expected order is BeginPinata to find and hide the cards, HitPinata on each tap
 * until the eighth busts it, FinishPinata to deal four cards (seven when super) and spend one
 * owned pinata, then FinishFinishPinata to close the pages and either start the next owned pinata
 * or run finishPinataCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class Loto {
	/// <summary>
	/// Reset to 180 by BeginPinata and shown divided by 6 in GetShownTime.
	/// </summary>
	public int time = 180;
	/// <summary>
	/// Counts taps on the current pinata; HitPinata ignores taps once it reaches 8, and BeginPinata
	/// resets it to 0.
	/// </summary>
	public int numHits; 
	/// <summary>
	/// X value of each card dealt since BeginPinata last cleared the list, in draw order.
	/// </summary>
	public List<float> prevPrizes = new List<float>();
	
    /// <summary>
    /// The card and place fields are filled by BeginPinata from children of the sc_pinata page, so
    /// ShowPrize needs that call first.
    /// </summary>
    private PinataCard bonusTicket4;
    private PinataCard bonusTicket3;
    private PinataCard bonusTicket2;
    private PinataCard bonusTicket1;
    private Transform bonusPlaceStart;
    private Transform bonusPlace0;
    private Transform bonusPlace1;
    private Transform bonusPlace2;
    private Transform bonusPlace3;
    /// <summary>
    /// Invoked once, then cleared, when FinishFinishPinata finds no regular or super pinata left to
    /// open.
    /// </summary>
    public Action finishPinataCallback;

    /// <summary>
    /// Selects the seven-card deal in FinishPinata; set by BeginPinata and FinishFinishPinata.
    /// </summary>
    public static bool isSuper;
    /// <summary>
    /// Base table of (prize value, weight). Values below 1 are money, discount or shard cards, and
    /// values of 1 or more are cast to LotoRewards. Weights are relative, not percents.
    /// GetPrizeAndIncrementOthers reads this table by the same index as the live list, so both must
    /// stay aligned.
    /// </summary>
    public static List<Vector2> bonusPercentAppear = new List<Vector2>() {
        new Vector2(0.1f, 28),
        new Vector2(0.2f, 20),
        new Vector2(0.3f, 7),
        new Vector2(0.75f, 3),
        new Vector2(0.99f, 2f),
        new Vector2(2f, 4),
        new Vector2(3f, 12),
        new Vector2(4f, 12),
        new Vector2(5f, 12),
    };
	
	
    /// <summary>
    /// Appends the entry to both the live and base tables so their indices stay matched. It seeds
    /// the live table first so the new entry is not lost behind a later reseed.
    /// </summary>
    public static void AddItemInLoto(Vector2 bonusEntry) {
        initializeBonusPercents();
        FPI.bonusPercentAppear.Add(bonusEntry);
        bonusPercentAppear.Add(bonusEntry);
    }
	
	/// <summary>
	/// Fills the array from the last slot to the first. Each draw goes through
	/// GetPrizeAndIncrementOthers, so later draws see weights already shifted by earlier ones.
	/// </summary>
	public Vector2[] GetXPrizes(int numPrizes) {
		Vector2[] returnable = new Vector2[numPrizes];
		while(numPrizes-- > 0) {
			returnable[numPrizes] = GetPrizeAndIncrementOthers();
		}
		return returnable;
	}

    /// <summary>
    /// Copies the base table into the live table only when the live one is null or empty; existing
    /// live weights are kept.
    /// </summary>
    private static void initializeBonusPercents() {
        if (FPI.bonusPercentAppear == null || FPI.bonusPercentAppear.Count == 0) {
            FPI.bonusPercentAppear = new List<Vector2>(bonusPercentAppear);
        }
    }
    /// <summary>
    /// The winner's weight becomes the smaller of its base weight and 75% of its current weight.
    /// Every other entry gains 7.5% of its base weight plus 0.15. For example, the 0.1 entry drawn
    /// at weight 28 drops to 21, while the 0.99 entry at base 2 rises by 0.3. IndexOf matches the
    /// first entry equal in both value and weight.
    /// </summary>
    public Vector2 GetPrizeAndIncrementOthers(bool noDiscount = false) {
        Vector2 result = GetAPrize(noDiscount);
        List<Vector2> temp = FPI.bonusPercentAppear;
        int prizeSpot = temp.IndexOf(result);
        int curSpot = temp.Count;

        while (curSpot-- > 0) {
            if (curSpot == prizeSpot) {
                temp[curSpot] = new Vector2(temp[curSpot].x, Mathf.Min(bonusPercentAppear[curSpot].y, temp[curSpot].y * 0.75f));
            }
            else {
                temp[curSpot] = new Vector2(temp[curSpot].x, temp[curSpot].y + bonusPercentAppear[curSpot].y * 0.075f + 0.15f);
            }
        }
        FPI.bonusPercentAppear = temp;
        return result;
    }

    /// <summary>
    /// Picks an entry with probability proportional to its weight among the eligible entries. Both
    /// passes walk from the end and must use the same filters, or the cumulative sum would not line
    /// up with the roll.
    /// </summary>
    public Vector2 GetAPrize(bool noDiscount = false) {
        initializeBonusPercents();
        List<Vector2> temp = FPI.bonusPercentAppear;
        int curSpot = temp.Count;
        float roll = 0;
        //Remove the discounts
        while (curSpot-- > 0) {
            // Entries below 0.9 (money and discounts) are skipped when noDiscount is set. The 0.99
            // shard entry is skipped while candiesTotal is 0 or less, and every entry above 1 is
            // skipped on first launch.
            if (noDiscount && temp[curSpot].x < 0.9f) continue;
            if (temp[curSpot].x > 0.9f && temp[curSpot].x < 0.99999f && SaveObject.Get<Progress>().candiesTotal <= 0) continue;
            if (SaveObject.Get<Progress>().firstLaunch && temp[curSpot].x > 1f) continue;
            roll += temp[curSpot].y;
        }
        // Roll is drawn between 0 and the summed eligible weight.
        roll = UnityEngine.Random.Range(0, roll); // Figure out our discount
        curSpot = temp.Count;
        float rollSum= 0;
        while (curSpot-- > 0) {
            if (noDiscount && temp[curSpot].x < 0.9f) continue;
            if (temp[curSpot].x > 0.9f && temp[curSpot].x < 0.99999f && SaveObject.Get<Progress>().candiesTotal <= 0) continue;
            if (temp[curSpot].x > 1f && SaveObject.Get<Progress>().firstLaunch) continue;
            Vector2 toReturn = temp[curSpot];
            rollSum += toReturn.y;
            // The first entry, counting from the end, whose running sum reaches the roll wins.
            // With eligible weights 12, 12 and 12 from the end and a roll of 20, the second one
            // wins.
            if (rollSum >= roll) {
                return toReturn;
            }
        }
        // Reached when nothing is eligible. For example, with noDiscount set, on first launch and
        // with no candies, this returns the first entry, the 0.1 money card.
        return temp[0];
    }

	PinataCard bonusTicket5, bonusTicket6, bonusTicket7;
	Transform bonusPlace4, bonusPlace5, bonusPlace6, bonusPlace7, bonusPlace8, bonusPlace9, bonusPlace10;
	
    /// <summary>
    /// Spawns a hit effect at the pointer in world space at depth -1400 and forwards the tap to the
    /// pinata page.
    /// </summary>
    public void HitPinata() {
		if (numHits >= 8)
			return;
        Vector3 worldPoint = Input.mousePosition;
        worldPoint = UI.camera.ScreenToWorldPoint(worldPoint);
        worldPoint.z = -1400;
        AudioController.Play("PinataHit");
        GameObject me = Puppet.instantiate("fairies/BigSmack", worldPoint);
		// Post-increment: numHits is 7 before the eighth tap, so that tap busts the pinata and
		// taps one to seven play normal hits.
		if (numHits++ > 6) { // This is the 8th hit
            UI.Get<PinataPage>("pop_getPinata", true).PinataBusted();
		} else {
			UI.Get<PinataPage>("pop_getPinata", true).HitPinata();
		}
    }
    public void FinishPinata() {
        AudioController.Play("BB3_SFX_Card_Stack");
        UI.PreloadPage("sc_BuyWithMoney");
        PuppetMaster.SetUpdate(null, "pinataUpdate");
        UI.GetButton("pinataButton", true).available = false;
        FPI.inst.blockNextDebrief = false;
        MissionMaster2.Increment("pinataOpened", 1);
        // A super pinata spends a super count first and falls back to the regular count. It deals
        // cards 4 to 10, while a regular pinata deals cards 0 to 3.
        if (Loto.isSuper) {
            if (SaveObject.Get<KongStats>().nSP > 0) {
                SaveObject.Get<KongStats>().nSP--;
            } else {
                SaveObject.Get<KongStats>().nP--;
            }
            // With whichFreebie at -100 every comparison is false, so each card draws from the
            // full eligible pool.
            int whichFreebie = -100; // Pass in your index here
            ShowPrize(4, whichFreebie == 4);
            ShowPrize(5, whichFreebie == 5);
            ShowPrize(6, whichFreebie == 6);
            ShowPrize(7, whichFreebie == 7);
            ShowPrize(8, whichFreebie == 8);
            ShowPrize(9, whichFreebie == 9);
            ShowPrize(10, whichFreebie == 10);
        } else {
            int whichFreebie = -100; // Pass in your index here
            ShowPrize(0, whichFreebie == 0);
            ShowPrize(1, whichFreebie == 1);
            ShowPrize(2, whichFreebie == 2);
            ShowPrize(3, whichFreebie == 3);
            SaveObject.Get<KongStats>().nP--;
        }
        if (!GameMaster.ingame || GameMaster.playerStats.specialEvents.Count == 0) {
            // We don't save during balance sequences because the budget rebuy removes and adds them,
            // Causing it to save without them during balance. Balancer loaded before it finished all pinata.
            SaveObject.progressCloud = FPI.RealProgress();
            SaveObject.Save();
        }
    }
    public static bool pinataShown;
    /// <summary>
    /// Closes both pinata pages right away and blocks input. After the WaitToDo delay of 20, it
    /// unblocks input and chains into the next owned pinata, regular before super. The early
    /// returns skip the resets at the end, which run only when nothing is left.
    /// </summary>
    public void FinishFinishPinata() {
        UI.GetPage("sc_pinata", true).Hide();
        UI.GetPage("pinata", true).Hide();
        Master.caller.Call("shopUpdated");
        UIControl.canControl = false;
        if (FPI.shopShown) {
            FPI.UpdateConsumableDisplay();
        }
        RealTimeClock.stopDoublemoneyDecrease = false;
        PuppetMaster.WaitToDo(() => {
            pinataShown = false;
            UIControl.canControl = true;
            if (SaveObject.Get<KongStats>().nP > 0) {
                isSuper = false;
                FPI.inst.BeginPinataBought(false);
                pinataShown = true;
                return;
            }
            else if (SaveObject.Get<KongStats>().nSP > 0) {
                isSuper = true;
                FPI.inst.BeginPinataBought(true);
                pinataShown = true;
                return;
            } else {
                // Nothing left to open: restore background music and fire the callback once.
                AudioController.SetCategoryVolume("BGM", 1);
                if (finishPinataCallback != null) {
                    finishPinataCallback.Invoke();
                    finishPinataCallback = null;
                }
            }
            isSuper = false;
            bigBunch = false;
        }, 20);
    }
    /// <summary>
    /// Only queues one doubling in willDoubleMoney. BeginTwiceMoneyForRealReal later turns each
    /// queued one into time.
    /// </summary>
    void BeginTwiceMoney() {
        RealTimeClock.Initialize();
        SaveObject.Get<Progress>().willDoubleMoney++;
    }
    public static void BeginTwiceMoneyForReal() {
        SaveObject.Get<Times>().lastDoubleMoneyUpdate = SaveObject.Get<Times>().now;
        // Leftover time is clamped to 0 before extending. For example, -5 left with
        // cashDoublerTime 10 gives 600.
        SaveObject.Get<Times>().doubleMoneyTimeLeft = Mathf.Max(0, SaveObject.Get<Times>().doubleMoneyTimeLeft) + 60 * CharacterStats.cashDoublerTime;
        Master.caller.Call("doubleMoneyBegin");
    }
    /// <summary>
    /// Indices 0 to 3 and 4 to 7 reuse tickets 1 to 4, and 8, 9 and 10 use tickets 5 to 7, while
    /// each index has its own place. The card starts at bonusPlaceStart and tweens to its place
    /// over 0.35 s.
    /// </summary>
    void ShowPrize(int p, bool noDiscount=false) {
        PinataCard spr;
        switch (p) {
            case 0: spr = bonusTicket1; break;
            case 1: spr = bonusTicket2; break;
            case 2: spr = bonusTicket3; break;
            case 3: spr = bonusTicket4; break;
            case 4: spr = bonusTicket1; break;
            case 5: spr = bonusTicket2; break;
            case 6: spr = bonusTicket3; break;
            case 7: spr = bonusTicket4; break;
			case 8: spr = bonusTicket5; break;
			case 9: spr = bonusTicket6; break;
			default: spr = bonusTicket7; break;
        }
        Transform final = null;
        switch (p) {
            case 0: final = bonusPlace0; break;
            case 1: final = bonusPlace1; break;
            case 2: final = bonusPlace2; break;
            case 3: final = bonusPlace3; break;              
            case 4: final = bonusPlace4; break;
            case 5: final = bonusPlace5; break;
            case 6: final = bonusPlace6; break;
            case 7: final = bonusPlace7; break;              
            case 8: final = bonusPlace8; break;              
            case 9: final = bonusPlace9; break;
			default: final = bonusPlace10; break;
        }
        
        spr.gameObject.SetActive(true);
        spr.transform.position = bonusPlaceStart.position;
        spr.transform.DOMove(final.position, 0.35f).SetEase(Ease.OutQuad);
        float prize =  GetPrizeAndIncrementOthers(noDiscount).x;
        prevPrizes.Add(prize);
        SetSpriteAndPrize(spr, prize);
    }
	/// <summary>
	/// Like ShowPrize but with a caller-given card and target. It does not activate the card or
	/// move it to the start place first.
	/// </summary>
	public void ShowPrizeModular(PinataCard ticket, Vector3 target) {
		ticket.transform.DOMove(target, 0.35f).SetEase(Ease.OutQuad);
        float prize =  GetPrizeAndIncrementOthers(false).x;
        prevPrizes.Add(prize);
        SetSpriteAndPrize(ticket, prize);
	}

    /// <summary>
    /// Only the four listed rewards have an effect here; any other value passes through unchanged.
    /// </summary>
    void SetPrize(float prize) {
        switch ((int)prize) {
            case (int)LotoRewards.twiceMoney: BeginTwiceMoney();  break;
            case (int)LotoRewards.chiliBomb: SaveObject.Get<Progress>().chiliBomb++; break;
            case (int)LotoRewards.fuelFajita: SaveObject.Get<Progress>().fuelFajita++; break;
            case (int)LotoRewards.paparazziPepper: SaveObject.Get<Progress>().paparazziPepper++; break;
        }
    }
    /// <summary>
    /// Below 0.5 the card shows money of (int)(prize*10), so 0.2 shows 2. From 0.5 up to 0.9 it is
    /// a discount on a random available item. From 0.9 up to 1 it shows a shard, and from 1 up the
    /// value is named as a LotoRewards consumable and granted.
    /// </summary>
    void SetSpriteAndPrize(PinataCard spr, float prize) {
        if (prize < 1) {
            if (prize >= 0.5f) {
                if (prize >= 0.9f) {
                    spr.ShowGetShard();
                }
                else {
                    ShopItem discountProduct = GetProductToDiscount();
                    // With no item to discount, the card is redrawn with noDiscount set through
                    // GetAPrize, which leaves weights untouched. prevPrizes still holds the
                    // discount value recorded before this call.
                    if (discountProduct == null) {
                        SetSpriteAndPrize(spr, GetAPrize(true).x);
                        return;
                    }
                    SetDiscount(discountProduct.stat, prize);
                    spr.ShowDiscount(discountProduct, prize);
                }
            } else {
                spr.ShowGetMoney((int)(prize * 10));
            }
            return;
        } 
        string name = ((LotoRewards)(int)prize).ToString();
        SetPrize(prize);
        spr.ShowConsumable(name);
    }

	/// <summary>
	/// Picks uniformly among the items reported available for discount, or returns null when there
	/// are none.
	/// </summary>
	ShopItem GetProductToDiscount() {
        ShopItem[] itemsAvailable = Master.caller.Echo<ShopItem>("getAvailableDiscounts");
		int num = itemsAvailable.Length;
		if (num == 0)
			return null;
			
		return itemsAvailable[UnityEngine.Random.Range(0, num)];
	}
	
    /// <summary>
    /// The drawn prize value itself is passed to ShopItem.AddDiscount as the discount amount.
    /// </summary>
    void SetDiscount(string product, float prize) {
        ShopItem.AddDiscount(product, prize);
    }
	
    void UpdateStatText () {
    }


	/// <summary>
	/// Cleared only when FinishFinishPinata finds no pinata left.
	/// </summary>
	public static bool bigBunch;
    /// <summary>
    /// A super flag already set stays set; otherwise it comes from the saved sp flag or forceSuper.
    /// If sc_pinata is not yet shown, this call only shows it and returns, so the card setup needs
    /// a later call while the page is visible.
    /// </summary>
    internal void BeginPinata(bool forceSuper=false) {
        if (!Loto.isSuper) Loto.isSuper = SaveObject.Get<KongStats>().sp || forceSuper;
        PinataPage.isSuper = Loto.isSuper;
		if (!UI.GetPage("sc_pinata", true).isShown) {
			UI.GetPage("sc_pinata", true).Show();
			return;
		}
        prevPrizes.Clear();
        UI.GetButton("pinataButton", true).available = true;
        UI.GetButton("pinataContinue", true).gameObject.SetActive(false);
        UI.GetPage("pinata", true).Show();
        numHits = 0;
        time = 180;
        Transform sc_pinata = UI.GetPage("sc_pinata", true).transform;

        // Cards and places are found by child name under sc_pinata, and all seven cards start
        // hidden until ShowPrize activates them.
        bonusTicket1 = sc_pinata.Find("bonusTicket1").GetComponent<PinataCard>();
        bonusTicket2 = sc_pinata.Find("bonusTicket2").GetComponent<PinataCard>();
        bonusTicket3 = sc_pinata.Find("bonusTicket3").GetComponent<PinataCard>();
        bonusTicket4 = sc_pinata.Find("bonusTicket4").GetComponent<PinataCard>();
		bonusTicket5 = sc_pinata.Find("bonusTicket5").GetComponent<PinataCard>();
		bonusTicket6 = sc_pinata.Find("bonusTicket6").GetComponent<PinataCard>();
		bonusTicket7 = sc_pinata.Find("bonusTicket7").GetComponent<PinataCard>();
        

        bonusTicket1.gameObject.SetActive(false);
        bonusTicket2.gameObject.SetActive(false);
        bonusTicket3.gameObject.SetActive(false);
        bonusTicket4.gameObject.SetActive(false);
        bonusTicket5.gameObject.SetActive(false);
        bonusTicket6.gameObject.SetActive(false);
        bonusTicket7.gameObject.SetActive(false);
        
        bonusPlaceStart = sc_pinata.Find("bonusPlaceStart");
        bonusPlace0 = sc_pinata.Find("bonusPlace0");
        bonusPlace1 = sc_pinata.Find("bonusPlace1");
        bonusPlace2 = sc_pinata.Find("bonusPlace2");
        bonusPlace3 = sc_pinata.Find("bonusPlace3");
        bonusPlace4 = sc_pinata.Find("bonusPlace4");
        bonusPlace5 = sc_pinata.Find("bonusPlace5");
        bonusPlace6 = sc_pinata.Find("bonusPlace6");
        bonusPlace7 = sc_pinata.Find("bonusPlace7");
        bonusPlace8 = sc_pinata.Find("bonusPlace8");
        bonusPlace9 = sc_pinata.Find("bonusPlace9");
        bonusPlace10 = sc_pinata.Find("bonusPlace10");

        UpdateStatText();

        // Precaching
        UI.PreloadPage("sc_shop");
    }

    public string GetShownTime() {
        // Integer division: the starting 180 is passed on as 30.
        return UI.TimifyTenths(time / 6);
    }
    public string GetShownPercent() {
        // numHits is already an integer, so the text is the tap count, such as "3" after three
        // taps.
        return Mathf.CeilToInt(numHits).ToString();
    }
    public string GetWholeMessage() { return GetShownPercent() + "% CHANCES TO GET SECOND REWARD IN\n" + GetShownTime() + "SECONDS"; }
    /// <summary>
    /// Drains every queued doubling, adding one full duration per entry, so two queued doublings
    /// add twice 60 times cashDoublerTime.
    /// </summary>
    internal static void BeginTwiceMoneyForRealReal() {
        while (SaveObject.Get<Progress>().willDoubleMoney > 0) {
            SaveObject.Get<Progress>().willDoubleMoney--;
            Loto.BeginTwiceMoneyForReal();
        }
    }
}
