// Stand-ins for the ad and analytics plug-ins (Chartboost, Unity Ads, AdMob, Google Analytics): plain,
// they print what was asked.
using System;
using UnityEngine;

namespace Chartboost
{
    public static class CBBinding
    {
        public static void init(string appId, string appSignature)
        {
            Console.WriteLine("Chartboost: init " + appId);
        }

        public static void pause(bool paused)
        {
            Console.WriteLine("Chartboost: pause " + paused);
        }

        public static void destroy()
        {
            Console.WriteLine("Chartboost: destroy");
        }

        public static void showMoreApps()
        {
            Console.WriteLine("Chartboost: more apps shown");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// Ready once initialised; a shown ad reports that it was watched to the end.
    /// </summary>
    public static class Advertisement
    {
        static string gameId;

        public static bool isSupported { get { return true; } }

        public static void Initialize(string appId, bool testMode)
        {
            gameId = appId;
            Console.WriteLine("Unity Ads: initialize " + appId);
        }

        public static bool isReady()
        {
            return gameId != null;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Console.WriteLine("Unity Ads: video shown in zone " + zoneId);
            // The callback runs at once with Finished, so every video counts as fully watched;
            // real Unity Ads reports once the ad closes, and may give Skipped or Failed.
            options.resultCallback(ShowResult.Finished);
        }
    }
}

public class AdMobBannerInterstitial : MonoBehaviour
{
    public void ShowBanner()
    {
        Console.WriteLine("AdMob: banner shown");
    }
}

public static class GoogleAnalytics
{
    public static void StartTracking()
    {
        Console.WriteLine("Google Analytics: tracking started");
    }
}
