// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: the video is ready once
// initialized, and a shown video finishes unless a test says otherwise through NextResult.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        /// <summary>How the viewer ends the next video; tests set it, nothing else does.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) => isInitialized = true;

        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(string placementId, ShowOptions options)
        {
            var result = isInitialized ? NextResult : ShowResult.Failed;
            NextResult = ShowResult.Finished;
            Console.WriteLine($"ad video {placementId}: {result}");
            options?.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            isInitialized = false;
            NextResult = ShowResult.Finished;
        }
    }
}
