// Stand-in for Unity Ads (namespace UnityEngine.Advertisements), not the ad service: no network; showing prints
// the placement, and a video shown with options ends at once with the result the host last set.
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
        public static ShowResult result = ShowResult.Finished; // host: how the next videos end

        public static bool IsReady() { return true; }

        public static void Show() { Console.WriteLine("Advertisement: video"); }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Advertisement: " + placementId + ", " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
