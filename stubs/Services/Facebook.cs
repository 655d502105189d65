// Stand-in for the Facebook SDK (Facebook.Unity): Init succeeds at once, and every link shared
// after Init is posted.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result);

    /// <summary>The outcome of a share.</summary>
    public interface IShareResult
    {
        bool Cancelled { get; }

        string Error { get; }

        string PostId { get; }
    }

    /// <summary>The SDK's entry points.</summary>
    public static class FB
    {
        private class ShareResult : IShareResult
        {
            public bool Cancelled { get; set; }

            public string Error { get; set; }

            public string PostId { get; set; }
        }

        private static int postCount;

        public static bool IsInitialized { get; private set; }

        /// <summary>The link shared last, or null.</summary>
        public static Uri LastSharedLink { get; private set; }

        /// <summary>Initialises the SDK, then calls onInitComplete.</summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>Posts the link and calls back with the post; before Init, calls back with an error.</summary>
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            ShareResult result = new ShareResult();
            if (!IsInitialized)
            {
                result.Error = "FB.Init() has not been called.";
            }
            else
            {
                LastSharedLink = contentURL;
                postCount++;
                result.PostId = "post" + postCount;
                UnityEngine.Debug.Log("Facebook: shared " + contentURL);
            }
            callback?.Invoke(result);
        }
    }
}
