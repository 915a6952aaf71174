// Stand-in for the Appodeal ads plug-in: after initialize every ad type counts as loaded unless
// the host says not (AdsLoaded); show reports shown, then after a short time closed (a rewarded
// video also finished, with an amount and no reward name). Banners stay until hidden, which prints.
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }

    public interface ISkippableVideoAdListener
    {
        void onSkippableVideoLoaded();
        void onSkippableVideoFailedToLoad();
        void onSkippableVideoShown();
        void onSkippableVideoFinished();
        void onSkippableVideoClosed();
    }

    public interface IPermissionGrantedListener
    {
        void writeExternalStorageResponse(int result);
        void accessCoarseLocationResponse(int result);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1, SKIPPABLE_VIDEO = 2, BANNER = 4, BANNER_BOTTOM = 8, BANNER_TOP = 16,
            REWARDED_VIDEO = 128, NON_SKIPPABLE_VIDEO = 128;

        /// <summary>Set by the host: whether the ads count as loaded once initialized.</summary>
        public static bool AdsLoaded = true;

        /// <summary>Seconds a full-screen ad stays on screen before it closes.</summary>
        public const float ShowTime = 1f;

        private const int RewardAmount = 1;
        private static bool _initialized;
        private static int _banners;
        private static IBannerAdListener _banner;
        private static IInterstitialAdListener _interstitial;
        private static IRewardedVideoAdListener _rewarded;
        private static ISkippableVideoAdListener _skippable;
        private static readonly List<(float time, Action action)> Pending = new List<(float, Action)>();

        static Appodeal() { Engine.FrameUpdate += Update; }

        /// <summary>
        /// Empty in this stub, so the listener is never called back. The real plug-in asks Android
        /// for the permissions and reports each result to the listener.
        /// </summary>
        public static void requestAndroidMPermissions(IPermissionGrantedListener listener) { }
        /// <summary>
        /// These setup calls are ignored by this stub, whereas the real plug-in applies each
        /// setting, such as logging, test mode and caching, to the SDK.
        /// </summary>
        public static void setLogging(bool logging) { }
        public static void setTesting(bool testing) { }
        public static void confirm(int adTypes) { }
        public static void setAutoCache(int adTypes, bool autoCache) { }
        public static void disableWriteExternalStoragePermissionCheck() { }

        public static void setBannerCallbacks(IBannerAdListener listener) => _banner = listener;
        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => _interstitial = listener;
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => _rewarded = listener;
        public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener) => _skippable = listener;

        /// <summary>
        /// The app key and ad types are ignored here; the real call starts the SDK with that key
        /// for those types.
        /// </summary>
        public static void initialize(string appKey, int adTypes) => _initialized = true;

        /// <summary>
        /// Every ad type answers alike here, while the real plug-in checks whether an ad of the
        /// given type is cached.
        /// </summary>
        public static bool isLoaded(int adTypes) => _initialized && AdsLoaded;

        public static bool show(int adTypes) => show(adTypes, "");

        public static bool show(int adTypes, string placement)
        {
            if (!isLoaded(adTypes)) return false;
            if ((adTypes & (BANNER | BANNER_BOTTOM | BANNER_TOP)) != 0)
            {
                _banners |= adTypes & (BANNER_BOTTOM | BANNER_TOP);
                Console.WriteLine("[ad] shown " + ((adTypes & BANNER_TOP) != 0 ? "banner top" : "banner bottom"));
                _banner?.onBannerShown();
            }
            else if ((adTypes & REWARDED_VIDEO) != 0)
            {
                Console.WriteLine("[ad] shown rewarded");
                _rewarded?.onRewardedVideoShown();
                Later("rewarded", () => { _rewarded?.onRewardedVideoFinished(RewardAmount, ""); _rewarded?.onRewardedVideoClosed(); });
            }
            else if ((adTypes & SKIPPABLE_VIDEO) != 0)
            {
                Console.WriteLine("[ad] shown skippable");
                _skippable?.onSkippableVideoShown();
                Later("skippable", () => { _skippable?.onSkippableVideoFinished(); _skippable?.onSkippableVideoClosed(); });
            }
            else
            {
                Console.WriteLine("[ad] shown interstitial");
                _interstitial?.onInterstitialShown();
                Later("interstitial", () => _interstitial?.onInterstitialClosed());
            }
            return true;
        }

        public static void hide(int adTypes)
        {
            if ((_banners & adTypes) == 0) return;
            _banners &= ~adTypes;
            Console.WriteLine("[ad] hidden " + ((adTypes & BANNER_TOP) != 0 ? "banner top" : "banner bottom"));
        }

        private static void Later(string ad, Action action)
            => Pending.Add((Time.time + ShowTime, () => { Console.WriteLine("[ad] closed " + ad); action(); }));

        private static void Update()
        {
            var due = Pending.FindAll(p => p.time <= Time.time + 1e-4f);
            Pending.RemoveAll(p => p.time <= Time.time + 1e-4f);
            foreach (var p in due) p.action();
        }
    }
}
