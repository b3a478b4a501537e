/*
 * Draws a button that sets the status text, logs a fixed achievement-unlocked app event with one
 * description parameter, and writes a log line pointing to the analytics page for the current app
 * id.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            if (Button("Log FB App Event"))
            {
                this.Status = "Logged FB.AppEvent";
                string eventName = "fb_mobile_achievement_unlocked";
                // Null is passed as the event's optional numeric value.
                float? incrementment = null;
                var parameters = new Dictionary<string, object>
                {
                    { "fb_description", "Clicked 'Log AppEvent' button" }
                };
                FB.LogAppEvent(eventName, incrementment, parameters);
                LogView.AddLog("You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
