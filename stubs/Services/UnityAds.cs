// Stand-in for Unity Ads (UnityEngine.Advertisements): a video is ready unless a test says not, and
// a shown video plays to its end at once.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>How a shown ad ended.</summary>
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    /// <summary>Options for Advertisement.Show.</summary>
    public class ShowOptions
    {
        /// <summary>Called with how the ad ended.</summary>
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>Shows video ads by placement id.</summary>
    public static class Advertisement
    {
        /// <summary>Whether a video is ready to show; true unless a test clears it.</summary>
        public static bool Ready { get; set; } = true;

        /// <summary>How many videos have been shown to their end.</summary>
        public static int ShownCount { get; set; }

        public static bool IsReady()
        {
            return Ready;
        }

        /// <summary>Shows a video: it finishes when one is ready, and fails otherwise.</summary>
        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (Ready)
            {
                Debug.Log("Unity Ads: video '" + placementId + "' shown to the end.");
                ShownCount++;
                result = ShowResult.Finished;
            }
            else
            {
                Debug.Log("Unity Ads: no video ready for '" + placementId + "'.");
            }
            options?.resultCallback?.Invoke(result);
        }
    }
}
