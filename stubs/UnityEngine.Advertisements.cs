// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that cannot be reached here: a placement
// with an id is ready, and a shown video plays to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId) => !string.IsNullOrEmpty(placementId);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Video ad shown: " + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
