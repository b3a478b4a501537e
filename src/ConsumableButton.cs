/*
 * A shop item that answers the echo named by its stat with itself. It refreshes on enable, tries
 * to buy when selected, and returns null from the discount callback.
 */
using UnityEngine;

public class ConsumableButton : ShopItem {

    override protected void Awake() {
        base.Awake();
        Master.caller.ListenEcho<ShopItem>(stat, returnMe);
    }

    ShopItem returnMe() {
        return this;
    }

    override protected void OnEnable() {
        base.OnEnable();
        UpdateMe();
    }

    void OnSelect() {
        TryToBuy();
    }

    override protected ShopItem canBeDiscountedCallback() {
        return null;
    }
}
