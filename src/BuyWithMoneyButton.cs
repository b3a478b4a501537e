using UnityEngine;

/// <summary>
/// A product bought with real money; its product id is its object's name. It answers
/// "EchoMoneyBuyAvailable" while no flash sale has sold it yet.
/// </summary>
public class BuyWithMoneyButton : MonoBehaviour {
    public string myBuy { get { return name; } }

    void Awake() {
        Master.caller.ListenEcho<string>("EchoMoneyBuyAvailable", Available);
    }

    string Available() {
        if (SaveObject.Get<Times>().flashSold.Contains(myBuy))
            return null;
        return myBuy;
    }
}
