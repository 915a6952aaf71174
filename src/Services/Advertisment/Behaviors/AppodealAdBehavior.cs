/*
 * Adapts the Appodeal ad SDK to IAdBehavior. The constructor sets logging and test mode, registers
 * this object for every callback, turns on auto-caching and finally initializes the SDK for
 * banner, interstitial, skippable and rewarded video. IsAvailable, Show and Hide translate AdType
 * values into Appodeal placement constants. The SDK calls back into the listener methods, which
 * re-raise each notification as an AdType-tagged C# event. A tag passed to Show is remembered so
 * the rewarded-finish callback can still report it when the SDK gives no name, and permission
 * responses are only logged.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System;
using UnityEngine;

namespace Com.Services.Advertisment.Behaviors
{
    public class AppodealAdBehavior : IAdBehavior, IBannerAdListener, IInterstitialAdListener, IRewardedVideoAdListener, ISkippableVideoAdListener, IPermissionGrantedListener
    {
        public event Action<AdType> OnLoaded;
        public event Action<AdType> OnFailedLoad;
        public event Action<AdType> OnClosed;
        public event Action<AdType> OnFinished;
        public event Action<AdType> OnShowed;
        public event Action<AdType> OnClicked;
        public event OnRewardRecievedDelegate OnRewardRecieved;

        /// <summary>
        /// Key handed to Appodeal.initialize, which is the last call in the constructor.
        /// </summary>
        private string appKey = "YOUR_APPODEAL_APP_KEY";

        /// <summary>
        /// Callbacks and auto-caching are set up before initialize runs. enableLog and enableTest
        /// are forwarded unchanged to setLogging and setTesting.
        /// </summary>
        public AppodealAdBehavior(bool enableLog = false, bool enableTest = false)
        {
            Appodeal.requestAndroidMPermissions(this);
            Appodeal.setLogging(enableLog);
            Appodeal.setTesting(enableTest);
            Appodeal.confirm(Appodeal.BANNER | Appodeal.INTERSTITIAL | Appodeal.SKIPPABLE_VIDEO | Appodeal.REWARDED_VIDEO);
            Appodeal.setBannerCallbacks(this);
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);
            Appodeal.setSkippableVideoCallbacks(this);
            Appodeal.setAutoCache(Appodeal.BANNER | Appodeal.SKIPPABLE_VIDEO | Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO, true);
            Appodeal.disableWriteExternalStoragePermissionCheck();
            Appodeal.initialize(appKey, Appodeal.BANNER | Appodeal.SKIPPABLE_VIDEO | Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        }

        /// <summary>
        /// Last tag passed to Show(adType, tag). It is empty until then and is never cleared, so a
        /// later untagged Show leaves the previous tag in place.
        /// </summary>
        private string _cachedTag = string.Empty;

        /// <summary>
        /// Banner_top has no case and falls to default, so it always reports false. Rewarded and
        /// Nonskipable both query the same NON_SKIPPABLE_VIDEO placement.
        /// </summary>
        public bool IsAvailable(AdType adType)
        {
            switch (adType)
            {
                case AdType.Banner_bottom:
                    return Appodeal.isLoaded(Appodeal.BANNER_BOTTOM);
                case AdType.Interstitial:
                    return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
                case AdType.Nonskipable:
                    return Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
                case AdType.Rewarded:
                    return Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
                case AdType.Skipable:
                    return Appodeal.isLoaded(Appodeal.SKIPPABLE_VIDEO);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns whatever Appodeal.show returns. Unmapped AdType values return false without
        /// calling the SDK.
        /// </summary>
        public bool Show(AdType adType)
        {
            switch (adType)
            {
                case AdType.Banner_bottom:
                    return Appodeal.show(Appodeal.BANNER_BOTTOM);
                case AdType.Banner_top:
                    return Appodeal.show(Appodeal.BANNER_TOP);
                case AdType.Nonskipable:
                    return Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
                case AdType.Rewarded:
                    return Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
                case AdType.Skipable:
                    return Appodeal.show(Appodeal.SKIPPABLE_VIDEO);
                case AdType.Interstitial:
                    return Appodeal.show(Appodeal.INTERSTITIAL);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Stores the tag before showing, for every ad type including banners, so
        /// onRewardedVideoFinished can fall back to it.
        /// </summary>
        public bool Show(AdType adType, string tag)
        {
            _cachedTag = tag;
            switch (adType)
            {
                case AdType.Banner_bottom:
                    return Appodeal.show(Appodeal.BANNER_BOTTOM, tag);
                case AdType.Banner_top:
                    return Appodeal.show(Appodeal.BANNER_TOP, tag);
                case AdType.Nonskipable:
                    return Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO, tag);
                case AdType.Rewarded:
                    return Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO, tag);
                case AdType.Skipable:
                    return Appodeal.show(Appodeal.SKIPPABLE_VIDEO, tag);
                case AdType.Interstitial:
                    return Appodeal.show(Appodeal.INTERSTITIAL, tag);
                default:
                    return false;
            }
        }

        /// <summary>
        /// AdType values without a case are ignored, and nothing is returned to say whether
        /// anything was hidden.
        /// </summary>
        public void Hide(AdType adType)
        {
            switch (adType)
            {
                case AdType.Banner_top:
                    Appodeal.hide(Appodeal.BANNER_TOP);
                    break;
                case AdType.Banner_bottom:
                    Appodeal.hide(Appodeal.BANNER_BOTTOM);
                    break;
                case AdType.Nonskipable:
                    Appodeal.hide(Appodeal.NON_SKIPPABLE_VIDEO);
                    break;
                case AdType.Rewarded:
                    Appodeal.hide(Appodeal.NON_SKIPPABLE_VIDEO);
                    break;
                case AdType.Skipable:
                    Appodeal.hide(Appodeal.SKIPPABLE_VIDEO);
                    break;
                case AdType.Interstitial:
                    Appodeal.hide(Appodeal.INTERSTITIAL);
                    break;
            }
        }

        #region Interstitial_callbeks
        public void onInterstitialLoaded()
        {
            // Each callback null-checks its event, so callbacks that arrive before anyone
            // subscribes are dropped without error.
            if (OnLoaded != null) OnLoaded(AdType.Interstitial);
        }

        public void onInterstitialFailedToLoad()
        {
            if (OnFailedLoad != null) OnFailedLoad(AdType.Interstitial);
        }

        public void onInterstitialShown()
        {
            if (OnShowed != null) OnShowed(AdType.Interstitial);
        }

        public void onInterstitialClosed()
        {
            if (OnClosed != null) OnClosed(AdType.Interstitial);
        }

        public void onInterstitialClicked()
        {
            if (OnClicked != null) OnClicked(AdType.Interstitial);
        }
        #endregion

        #region Banner_callbeks
        /// <summary>
        /// Banner callbacks always report Banner_bottom, whichever position was passed to Show.
        /// </summary>
        public void onBannerLoaded()
        {
            if (OnLoaded != null) OnLoaded(AdType.Banner_bottom);
        }

        public void onBannerFailedToLoad()
        {
            if (OnFailedLoad != null) OnFailedLoad(AdType.Banner_bottom);
        }

        public void onBannerShown()
        {
            if (OnShowed != null) OnShowed(AdType.Banner_bottom);
        }

        public void onBannerClicked()
        {
            if (OnClicked != null) OnClicked(AdType.Banner_bottom);
        }
        #endregion

        #region Rewarded_video_callbeks
        public void onRewardedVideoLoaded()
        {
            if (OnLoaded != null) OnLoaded(AdType.Rewarded);
        }

        public void onRewardedVideoFailedToLoad()
        {
            if (OnFailedLoad != null) OnFailedLoad(AdType.Rewarded);
        }

        public void onRewardedVideoShown()
        {
            if (OnShowed != null) OnShowed(AdType.Rewarded);
        }

        /// <summary>
        /// Raises OnRewardRecieved, not OnFinished. For example, after Show(AdType.Rewarded,
        /// "shop"), a finish with amount 5 and an empty name delivers (5, "shop"). If the SDK
        /// supplies a non-empty name, that name is passed instead.
        /// </summary>
        public void onRewardedVideoFinished(int amount, string name)
        {
            string tag = name;
            if (String.IsNullOrEmpty(tag)) tag = _cachedTag;
            if (OnRewardRecieved != null) OnRewardRecieved(amount, tag);
        }

        public void onRewardedVideoClosed()
        {
            if (OnClosed != null) OnClosed(AdType.Rewarded);
        }
        #endregion

        #region Skipable_video_callbeks
        public void onSkippableVideoLoaded()
        {
            if (OnLoaded != null) OnLoaded(AdType.Skipable);
        }

        public void onSkippableVideoFailedToLoad()
        {
            if (OnFailedLoad != null) OnFailedLoad(AdType.Skipable);
        }

        public void onSkippableVideoShown()
        {
            if (OnShowed != null) OnShowed(AdType.Skipable);
        }

        /// <summary>
        /// Only the skippable video raises OnFinished.
        /// </summary>
        public void onSkippableVideoFinished()
        {
            if (OnFinished != null) OnFinished(AdType.Skipable);
        }

        public void onSkippableVideoClosed()
        {
            if (OnClosed != null) OnClosed(AdType.Skipable);
        }
        #endregion

        /// <summary>
        /// Only logs the result. 0 is treated as granted and every other value as refused.
        /// </summary>
        public void writeExternalStorageResponse(int result)
        {
            //Grant Result == 0 "PERMISSION_GRANTED"
            //Grant Result == -1 "PERMISSION_DENIED"
            if (result == 0)
                Debug.Log("WRITE_EXTERNAL_STORAGE permission granted");
            else
                Debug.Log("WRITE_EXTERNAL_STORAGE permission grant refused");
        }

        public void accessCoarseLocationResponse(int result)
        {
            //Grant Result == 0 "PERMISSION_GRANTED"
            //Grant Result == -1 "PERMISSION_DENIED"
            if (result == 0)
                Debug.Log("ACCESS_COARSE_LOCATION permission granted");
            else
                Debug.Log("ACCESS_COARSE_LOCATION permission grant refused");
        }
    }
}
