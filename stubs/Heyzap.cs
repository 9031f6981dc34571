// Stand-in for the Heyzap ads SDK's rewarded video (HZIncentivizedAd), and for the Fyber SDK's
// namespace, which BtnUrl names and nothing calls. No ad network is reachable here: a fetched ad is
// available, and showing it prints one line between the "show" and "hide" that a real ad sends,
// reporting the video complete unless the viewer (a test's own call) skips it.
using System;
using UnityEngine;

namespace Heyzap
{
    public class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        private static AdDisplayListener listener;
        private static bool fetched;

        /// <summary>Set by a test: the viewer closes the next video before its end.</summary>
        public static bool viewerSkips;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            fetched = true;
        }

        public static bool IsAvailable()
        {
            return fetched;
        }

        public static void Show()
        {
            fetched = false;
            listener?.Invoke("show", "");
            Console.WriteLine($"Heyzap: rewarded video plays (time scale {Time.timeScale}, volume {AudioListener.volume})");
            listener?.Invoke(viewerSkips ? "incentivized_result_incomplete" : "incentivized_result_complete", "");
            viewerSkips = false;
            listener?.Invoke("hide", "");
        }
    }
}

namespace FyberPlugin
{
}
