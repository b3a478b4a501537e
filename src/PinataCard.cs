using UnityEngine;

/// <summary>
/// A prize card of the pinata: its sprite and text tell what was won; coins and shards are given
/// when shown.
/// </summary>
public class PinataCard : MonoBehaviour {
    void Show(string sprite, string text) {
        GetComponent<tk2dSprite>().SetSprite(sprite);
        GetComponentInChildren<tk2dTextMesh>(true).text = text;
    }

    public void ShowGetMoney(int coins) {
        SaveObject.Get<Progress>().money += coins;
        Show("pinata_card_coins", UI.spacify(coins));
    }

    /// <summary>
    /// A prize of 0.75 takes a quarter off the product: "chestLevel -25%".
    /// </summary>
    public void ShowDiscount(ShopItem item, float prize) {
        Show("pinata_card_discount", item.stat + " -" + Mathf.RoundToInt((1 - prize) * 100) + "%");
    }

    public void ShowGetShard() {
        SaveObject.Get<Progress>().shards++;
        Show("pinata_card_shard", "");
    }

    public void ShowConsumable(string name) {
        Show("pinata_card_" + name, name);
    }
}
