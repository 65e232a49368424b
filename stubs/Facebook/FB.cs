// Stand-in for the Facebook SDK (a sign-in and sharing service, not rebuilt): FB.Init makes the
// SDK's own object, kept across scenes, and answers on the next frame; a login succeeds; a share
// or graph call answers with a plain successful result (a graph result carries a new id); the
// login and share dialogs hide the game (onHideUnity) until they answer, a frame later. Each call,
// app event and purchase is written to the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// State lives on one FacebookSdk component, kept in a static field and created by the first
    /// Init. Later runs each answer through that component's coroutine a frame later. Sdk throws
    /// until Init has run, so logins, shares and graph calls need Init first. Dialog passes false
    /// and then true to the onHideUnity handler that was set when the dialog opened.
    /// </summary>
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        POST
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    internal class Result : ILoginResult, IShareResult, IGraphResult
    {
        /// <summary>
        /// Error is always null and Cancelled is always false. The real SDK can return a failed or
        /// cancelled login or share.
        /// </summary>
        public string Error => null;
        public bool Cancelled => false;
        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        public string PostId => null;
        public Texture2D Texture => null;

        public override string ToString() => FB.Describe(ResultDictionary);
    }

    /// <summary>The SDK's own object: its state lives here, so a fresh engine starts with none.</summary>
    internal class FacebookSdk : MonoBehaviour
    {
        internal bool initialized;
        internal bool loggedIn;
        internal HideUnityDelegate onHideUnity;
        internal int lastId;

        internal IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }
    }

    public static class FB
    {
        private static FacebookSdk sdk;

        public static bool IsInitialized => sdk != null && sdk.initialized;

        public static bool IsLoggedIn => sdk != null && sdk.loggedIn;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            Debug.Log("FB.Init");
            if (sdk == null)
            {
                var go = new GameObject("Facebook SDK");
                UnityEngine.Object.DontDestroyOnLoad(go);
                sdk = go.AddComponent<FacebookSdk>();
            }
            sdk.onHideUnity = onHideUnity;
            Later(() =>
            {
                sdk.initialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp() => Debug.Log("FB.ActivateApp");

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn("read", permissions, callback);

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn("publish", permissions, callback);

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("FB.FeedShare link=" + link + " name=" + linkName + " picture=" + picture);
            Dialog(() => callback?.Invoke(new Result()));
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Debug.Log("FB.ShareLink " + contentURL + " title=" + contentTitle + " photo=" + photoURL);
            Dialog(() => callback?.Invoke(new Result()));
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            Debug.Log("FB.API " + method + " " + query + " (" + formData + ")");
            var result = new Result();
            // No request is sent here. The id is only a counter that starts at 1 and rises with
            // each call until the engine restarts.
            result.ResultDictionary["id"] = (++Sdk.lastId).ToString();
            Later(() => callback?.Invoke(result));
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + " {" + Describe(parameters) + "}");
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("FB.LogPurchase " + logPurchase + " " + currency + " {" + Describe(parameters) + "}");
        }

        internal static string Describe(IDictionary<string, object> parameters)
        {
            return parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + ": " + p.Value));
        }

        private static FacebookSdk Sdk => sdk != null ? sdk : throw new InvalidOperationException("FB.Init has not been called");

        private static void LogIn(string kind, IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Debug.Log("FB.LogIn " + kind + " " + string.Join(",", permissions));
            Dialog(() =>
            {
                sdk.loggedIn = true;
                callback?.Invoke(new Result());
            });
        }

        /// <summary>A dialog hides the game until it answers, on the next frame.</summary>
        private static void Dialog(Action answer)
        {
            HideUnityDelegate onHideUnity = Sdk.onHideUnity;
            onHideUnity?.Invoke(false);
            Later(() =>
            {
                onHideUnity?.Invoke(true);
                answer();
            });
        }

        private static void Later(Action action) => Sdk.StartCoroutine(Sdk.NextFrame(action));
    }
}
