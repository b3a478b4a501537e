/*
 * Shows a flash marker on a shop tab when the page it watches has a sale. The watched page's buy
 * buttons are collected once, in Awake. For the sc_BuyWithMoneySection4 page, each enable checks
 * the holiday and sale flags. For other pages it checks whether the saved current sale is one of
 * those buttons, and if so it also selects this tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckMeIfIHaveFlashSale : MonoBehaviour {
    [SerializeField]
    private UIPage pageToCheck;

    private GameObject myFlash;

    private bool alreadySent;

    private List<string> myItems = new List<string>();

    void Awake() {
        myFlash = transform.FindChild("myFlash").gameObject;
        BuyWithMoneyButton[] all = pageToCheck.GetComponentsInChildren<BuyWithMoneyButton>(true);
        int iii = all.Length;
        while (iii-- > 0) {
            myItems.Add(all[iii].myBuy);
        }
        myFlash.SetActive(false);
    }

    void OnEnable() {
        if (pageToCheck.name == "sc_BuyWithMoneySection4") {
            if (Master.isHolidayEvent || (Master.isSale && !FPI.boughtAll())) {
                alreadySent = true;
                myFlash.SetActive(true);
            } else {
                myFlash.SetActive(false);
            }
            return;
        }
    

        // With no recorded sale, the flash keeps whatever state it last had.
        if (!SaveObject.Get<Progress>().wasInSale)
            return;
        if (myItems.Contains(SaveObject.Get<Progress>().currentSale) && SaveObject.Get<Progress>().currentSale != null) {
            alreadySent = true;
            SendMessage("Select", true);
            myFlash.SetActive(true);
        } else {
            myFlash.SetActive(false);
        }
    }
}
