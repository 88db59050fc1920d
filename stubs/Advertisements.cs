// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that can't be had here: no video
// is shown; the host chooses how the next rewarded video ends (Finished unless it says otherwise).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static ShowResult nextResult = ShowResult.Finished;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            Debug.Log("video " + placementId + ": " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
