using System.Reflection;
using UnityEngine;

/// <summary>
/// A product of the shop: selected, it is bought with the player's money and adds one to the
/// Progress count its stat names, up to max. It offers itself for a pinata discount until it has
/// one; the next purchase pays the price times that discount and spends it.
/// </summary>
public class ShopItem : MonoBehaviour {
    public string stat;
    public float price;
    public int max = int.MaxValue;

    protected virtual void Awake() {
        Master.caller.ListenEcho<ShopItem>("getAvailableDiscounts", canBeDiscountedCallback);
    }

    /// <summary>
    /// Shown, it follows shop updates.
    /// </summary>
    protected virtual void OnEnable() {
        Master.caller.Listen("shopUpdated", UpdateMe);
    }

    void OnDisable() {
        Master.caller.CancelListen("shopUpdated", UpdateMe);
    }

    FieldInfo countField { get { return typeof(Progress).GetField(stat); } }

    /// <summary>
    /// Shows how many the player has.
    /// </summary>
    public void UpdateMe() {
        GetComponentInChildren<tk2dTextMesh>(true).text = countField.GetValue(SaveObject.Get<Progress>()).ToString();
    }

    void OnSelect() {
        TryToBuy();
    }

    public void TryToBuy() {
        Progress progress = SaveObject.Get<Progress>();
        float cost = price;
        float discount;
        if (progress.discounts.TryGetValue(stat, out discount))
            cost *= discount;
        int count = (int)countField.GetValue(progress);
        if (progress.money < cost || count >= max)
            return;
        progress.money -= cost;
        progress.discounts.Remove(stat);
        countField.SetValue(progress, count + 1);
        UpdateMe();
    }

    protected virtual ShopItem canBeDiscountedCallback() {
        if (SaveObject.Get<Progress>().discounts.ContainsKey(stat))
            return null;
        return this;
    }

    public static void AddDiscount(string product, float prize) {
        SaveObject.Get<Progress>().discounts[product] = prize;
    }
}
