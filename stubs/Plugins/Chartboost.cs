// Stand-in of the Chartboost SDK (not the real plugin): ads cached and shown in memory; fill, visibility and how a rewarded video ends set by the host.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        public static readonly CBLocation MainMenu = new CBLocation("Main Menu");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        // Settings for the host and tests: whether the network has an ad to give, whether one is on screen now.
        public static bool HasFill = true;
        public static bool ImpressionVisible;
        // Whether the next rewarded videos are watched to their end (false: closed early), and the reward the network gives for one.
        public static bool RewardedVideoCompletes = true;
        public static int RewardAmount = 1;

        // Raised when a rewarded video has been watched to its end.
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        // Every ad shown, as "interstitial:<location>" or "rewarded:<location>".
        public static readonly List<string> Shown = new List<string>();

        static readonly HashSet<string> cachedInterstitials = new HashSet<string>();

        public static void cacheInterstitial(CBLocation location)
        {
            if (HasFill) cachedInterstitials.Add(location.ToString());
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return cachedInterstitials.Contains(location.ToString());
        }

        public static void showInterstitial(CBLocation location)
        {
            // A cached ad is used up; without one the SDK loads one on the spot if there is fill.
            if (cachedInterstitials.Remove(location.ToString()) || HasFill)
                Shown.Add("interstitial:" + location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            // Nothing caches rewarded videos here, so one plays when there is fill, and ends at once.
            if (!HasFill)
                return;
            Shown.Add("rewarded:" + location);
            if (RewardedVideoCompletes && didCompleteRewardedVideo != null)
                didCompleteRewardedVideo(location, RewardAmount);
        }

        public static bool isImpressionVisible()
        {
            return ImpressionVisible;
        }
    }
}
