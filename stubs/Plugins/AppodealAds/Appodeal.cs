// Replacement of the Appodeal ads plug-in: the static API goes through the game's
// AppodealAdsClientFactory to AndroidAppodealClient, a stand-in of the ad network that shows nothing.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }

    public interface IAppodealAdsClient
    {
        void initialize(string appKey, int adTypes);
        bool show(int adTypes);
        void hide(int adTypes);
        bool isLoaded(int adTypes);
        void setRewardedVideoCallbacks(IRewardedVideoAdListener listener);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 4;
        public const int BANNER_TOP = 16;
        public const int REWARDED_VIDEO = 128;

        static IAppodealAdsClient client;
        static IAppodealAdsClient Client
        {
            get { return client ?? (client = AppodealAdsClientFactory.GetAppodealAdsClient()); }
        }

        public static void initialize(string appKey, int adTypes) { Client.initialize(appKey, adTypes); }
        public static bool show(int adTypes) { return Client.show(adTypes); }
        public static void hide(int adTypes) { Client.hide(adTypes); }
        public static bool isLoaded(int adTypes) { return Client.isLoaded(adTypes); }
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { Client.setRewardedVideoCallbacks(listener); }
    }
}

namespace AppodealAds.Unity.Android
{
    /// <summary>Stand-in of the ad network: keeps the banner's state, counts interstitials, and plays a
    /// rewarded video at once (shown, finished with the network's reward, closed).</summary>
    public class AndroidAppodealClient : IAppodealAdsClient
    {
        public static bool BannerShown;
        public static int InterstitialsShown;
        /// <summary>Whether the network has a rewarded video ready (it has, unless a test says otherwise).</summary>
        public static bool RewardedVideoReady = true;
        public const int RewardAmount = 1;
        public const string RewardName = "reward";

        int initialized;
        IRewardedVideoAdListener listener;

        public void initialize(string appKey, int adTypes) { initialized = adTypes; }

        public bool show(int adTypes)
        {
            if ((adTypes & (Api.Appodeal.BANNER | Api.Appodeal.BANNER_TOP)) != 0)
            {
                if (!BannerShown) Debug.Log("Ads: banner shown");
                BannerShown = true;
                return true;
            }
            if (!isLoaded(adTypes)) return false;
            if ((adTypes & Api.Appodeal.INTERSTITIAL) != 0)
            {
                InterstitialsShown++;
                Debug.Log("Ads: interstitial shown");
            }
            if ((adTypes & Api.Appodeal.REWARDED_VIDEO) != 0 && listener != null)
            {
                Debug.Log("Ads: rewarded video shown");
                listener.onRewardedVideoShown();
                listener.onRewardedVideoFinished(RewardAmount, RewardName);
                listener.onRewardedVideoClosed();
            }
            return true;
        }

        public void hide(int adTypes)
        {
            if (BannerShown) Debug.Log("Ads: banner hidden");
            BannerShown = false;
        }

        public bool isLoaded(int adTypes)
        {
            if ((initialized & adTypes) == 0) return false;
            return (adTypes & Api.Appodeal.REWARDED_VIDEO) == 0 || RewardedVideoReady;
        }

        public void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedListener) { listener = rewardedListener; }
    }
}
