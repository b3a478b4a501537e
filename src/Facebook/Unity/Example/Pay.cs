/*
 * Demo menu screen where the user types a product identifier and starts a canvas payment for it,
 * with the result passed to the inherited HandleResult.
 */
using Facebook.Unity;
using Facebook.Unity.Canvas;
using UnityEngine;

namespace Facebook.Unity.Example
{
    using Facebook.Unity;

    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField(
                "Product: ",
                ref this.payProduct);

            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FacebookDelegate<IPayResult> callback = this.HandleResult;
            // Always sends the fixed action "purchaseitem" with quantity 1, and every optional
            // argument in between is null, so only the typed product and the callback vary.
            FB.Canvas.Pay(
                this.payProduct, 
                "purchaseitem", 
                1,
                null,
                null,
                null,
                null,
                null,
                callback);
        }
    }
}
