using UnityEngine;

/// <summary>
/// A prize card of the pinata: its sprite and text tell what was won; coins are paid when shown.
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

    public void ShowDiscount(ShopItem item, float prize) {
        Show("pinata_card_discount", item.stat);
    }

    public void ShowGetShard() {
        Show("pinata_card_shard", "");
    }

    public void ShowConsumable(string name) {
        Show("pinata_card_" + name, name);
    }
}
