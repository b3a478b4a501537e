// Stand-in for the Facebook SDK: FB calls answered at once through their callbacks, offline (no link, no login, no payment);
// a graph query answers on the next frame, as over the network.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
    }

    public interface IPayResult : IResult
    {
        long ErrorCode { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public enum HttpMethod { GET }

    // The answer every call gets; a test may make its own to answer a callback otherwise.
    public class FacebookResult : IAppLinkResult, IAccessTokenRefreshResult, IPayResult, IGraphResult
    {
        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }
        public string Url { get; set; }
        public long ErrorCode { get; set; }
        public Texture2D Texture { get; set; }
    }

    // Answers a graph query in its first Update: a picture comes back as a blank 128x128 texture.
    internal class GraphAnswer : MonoBehaviour
    {
        internal FacebookDelegate<IGraphResult> callback;

        void Update()
        {
            FacebookResult result = new FacebookResult();
            result.Texture = new Texture2D(128, 128);
            Destroy(gameObject);
            callback(result);
        }
    }

    public static class Constants
    {
        public static bool IsMobile = false;
    }

    public class LoggedAppEvent
    {
        public string name;
        public float? valueToSum;
        public Dictionary<string, object> parameters;
    }

    public static class FB
    {
        /// <summary>
        /// The Facebook SDK sends logged app events to Facebook. This stub sends nothing and only
        /// appends each call to this list, which the SDK does not have.
        /// </summary>
        public static List<LoggedAppEvent> loggedEvents = new List<LoggedAppEvent>();

        public static string AppId
        {
            // A fixed id, where the SDK gives the app id from its settings.
            get { return "0"; }
        }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            LoggedAppEvent e = new LoggedAppEvent();
            e.name = logEvent;
            e.valueToSum = valueToSum;
            e.parameters = parameters;
            loggedEvents.Add(e);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            // The query and the method are ignored. The SDK sends them to the Graph API, while
            // this stub sends nothing.
            GameObject go = new GameObject("FB.API");
            go.hideFlags = HideFlags.HideAndDontSave;
            go.AddComponent<GraphAnswer>().callback = callback;
        }

        // No link opened the app.
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            FacebookResult result = new FacebookResult();
            result.Url = "";
            callback(result);
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                FacebookResult result = new FacebookResult();
                result.Error = "not logged in";
                callback(result);
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                FacebookResult result = new FacebookResult();
                result.Url = "";
                callback(result);
            }
        }

        public static class Canvas
        {
            // Always unpaid.
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax,
                string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
            {
                FacebookResult result = new FacebookResult();
                result.Cancelled = true;
                result.Error = "payment unavailable";
                callback(result);
            }
        }
    }
}

namespace Facebook.Unity.Canvas
{
    // Only so that the namespace exists.
    internal class CanvasNamespace
    {
    }
}
