using System.Reflection;
using UnityEngine;

/// <summary>
/// A product of the shop: bought with the player's money, it adds one to the Progress count its
/// stat names. It offers itself for a pinata discount until it has one.
/// </summary>
public class ShopItem : MonoBehaviour {
    public string stat;
    public float price;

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

    public void TryToBuy() {
        Progress progress = SaveObject.Get<Progress>();
        if (progress.money < price)
            return;
        progress.money -= price;
        countField.SetValue(progress, (int)countField.GetValue(progress) + 1);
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
