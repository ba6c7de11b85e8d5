// Stand-in for the video-ad service (namespace UnityEngine.Advertisements): no ads are fetched or
// shown; what would show is logged.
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
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Player.Log("ads ready " + gameId);
        }

        /// <summary>
        /// Unlike the real service, no video plays: the callback gets Finished before Show returns.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            if (!isInitialized)
            {
                options.resultCallback(ShowResult.Failed);
                return;
            }
            Player.Log("ad video");
            options.resultCallback(ShowResult.Finished);
        }
    }
}
