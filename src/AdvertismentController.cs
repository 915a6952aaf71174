/*
 * Acts as the single entry point for ads. Callers ask it whether an ad type is available, or ask
 * it to show or hide one, and it forwards each call to one IAdBehavior. That behavior is an
 * Appodeal-based one installed in OnCreate. Through SetBehavior it subscribes to the behavior's
 * events and re-raises them as its own events via the UnityThreadHelper dispatcher. Show applies
 * two gates: a PlayerPrefs flag that can switch ads off, and a 60-second cooldown on full-screen
 * types, measured from the last successful full-screen show. Scene loads also start an internet
 * check whose outcome sets two static flags.
 */
using System;
using UnityEngine;
using Com.Services.Advertisment;
using Com.Services.Advertisment.Behaviors;
using Com.Services;
using Com.Services.InApp;

namespace Com
{
    /// <summary>
    /// Implements IAdBehavior itself, so its public members and events mirror the behavior it
    /// wraps.
    /// </summary>
    public class AdvertismentController : SingletonMonoBehaviour<AdvertismentController>, IAdBehavior
    {
        #region Events
        /// <summary>
        /// Each event fires only after the behavior raises its matching event, and only when the
        /// dispatcher runs the queued call.
        /// </summary>
        public event Action<AdType>			OnLoaded;
        public event Action<AdType>			OnFailedLoad;
        public event Action<AdType>			OnClosed;
        public event Action<AdType>			OnFinished;
        public event Action<AdType>			OnShowed;
        public event Action<AdType>			OnClicked;
        /// <summary>
        /// Carries the amount and tag reported by the behavior; the tag is the one passed to
        /// Show(adType, tag).
        /// </summary>
        public event OnRewardRecievedDelegate OnRewardRecieved;
        #endregion 
        #region Fields
        #region consts

        /// <summary>
        /// Seconds that must pass between full-screen shows; for example, a show at 12:00:00 blocks
        /// the next one until 12:01:00.
        /// </summary>
        private const float ShowAdDelay           =  60f;
        /// <summary>
        /// PlayerPrefs key; a missing key or a stored 0 means ads are enabled.
        /// </summary>
        private const string IsAdsActivePrefs     =  "IS_ADS_ACTIVE";
        #endregion
        #region private
        /// <summary>
        /// Static, so it outlives this instance; it becomes true only after a successful connection
        /// check.
        /// </summary>
        private static bool _isAdInitialized = false;
        /// <summary>
        /// Null until SetBehavior succeeds; until then every call through this class logs an error
        /// and returns false or does nothing.
        /// </summary>
        private IAdBehavior _behavior;
        /// <summary>
        /// Time from last ad showing
        /// </summary>
        private float       _currentAdTimer =   180f;
        /// <summary>
        /// Last ad's show time
        /// </summary>
        private DateTime    _lastShowedAdTime = DateTime.Now;
        #endregion
        #endregion
        #region Properties
        #region Private
        /// <summary>
        /// Marks a connection check in flight, so overlapping scene loads don't start a second one.
        /// </summary>
        private static bool _isRequestStarted = false;
        /// <summary>
        /// Get/set static _currentAdTimer
        /// </summary>
        private static float CurrentAdTimer
        {
          // Goes through Instance, so it needs the singleton to exist.
          get { return Instance._currentAdTimer; }
          set { Instance._currentAdTimer = value; }
        }
        #endregion
        #region Public
        /// <summary>
        /// Can show ad by cooldown
        /// </summary>
        public bool CanShowAd
        {
            get
            {
                // Example: with the last show at 12:00:00, at 12:00:45 this gives 45 < 60, so
                // false; at 12:01:00 it gives true. The timestamp starts at construction time, so
                // no full-screen ad can show in the first 60 seconds.
                return  (DateTime.Now-_lastShowedAdTime).TotalSeconds >= ShowAdDelay;
            }
        }
        /// <summary>
        /// Time from last showed ad in seconds
        /// </summary>
        public float TimeSinceLastAdShowing
        {
            get
            {
                return (float)(DateTime.Now-_lastShowedAdTime).TotalSeconds;
            }
        }
        /// <summary>
        /// Get ad enabled or disabled
        /// </summary>
        public bool IsAdActive
        {
            get
            {
                // Any nonzero stored value turns ads off; a missing key reads as 0, which means
                // on.
                return  PlayerPrefs.GetInt(IsAdsActivePrefs, 0) == 0 ? true : false;
            }
        }
        #endregion
        #endregion
        #region Methods
        #region Public
        #region From IAdBehavior
        /// <summary>
        /// Проверяет готов ли показ плагинов
        /// </summary>
        /// <param name="adType"></param>
        /// <returns></returns>
        public bool IsAvailable(AdType adType)
        {
            // Availability is answered entirely by the behavior; this class adds no cooldown or
            // flag check here.
            if (_behavior != null)
            {
                return _behavior.IsAvailable(adType);
            }
            Debug.LogError("ADCONTROLLER::ad behavior not initialized!");
            return false;
        }
        public bool Show  (AdType adType)
        {
            if (!IsAdActive)
            {
                return false;
            }
            // Banners and None skip the cooldown; any other type, including Rewarded through this
            // overload, is refused while CanShowAd is false.
            if(CanShowAd == false && adType != AdType.None && adType != AdType.Banner_top && adType != AdType.Banner_bottom)
			{
				Debug.Log ("Can't show - cooldown, wanna show:"+adType);
				return false;
			}
            if (_behavior != null)
            {                
                bool    result = _behavior.Show(adType);
                // The timestamp moves only when the behavior reports success, so a failed attempt
                // doesn't restart the cooldown, and banners never restart it.
                if (result  &&  adType != AdType.None && adType != AdType.Banner_top && adType != AdType.Banner_bottom)
                {
                    _lastShowedAdTime = DateTime.Now;
                }
                return  result;
            }
            Debug.LogError("ADCONTROLLER::can't show Ad! behavior not initialized");
            return false;
        }
        /// <summary>
        /// Показ рекламы + функция, проверяющая потом была ли отдадена награда за просмотр, в случае "справедливости" нужно внутри вставить вызов метода для получения денег\бонусов\ресурсов
        /// </summary>
        /// <param name="adType"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public bool Show (AdType adType, string tag)
        {
            // Rewarded ads bypass the disabled-ads flag, and this overload applies no cooldown and
            // leaves the last-show time unchanged.
            if (!IsAdActive && adType != AdType.Rewarded)
            {
                return false;
            }
            if (_behavior != null)
            {
                return  _behavior.Show(adType, tag);
            }
            Debug.LogError("ADCONTROLLER::can't show Ad! behavior not initialized");
            return false;
        }
        /// <summary>
        /// Спрятать показанную рекламу (применимо к баннерам)
        /// </summary>
        /// <param name="adType"></param>
        public void Hide  (AdType adType)
        {
            if (_behavior != null)
            {
                _behavior.Hide(adType);
                return;
            }
            Debug.LogError("ADCONTROLLER::can't hide Ad! behavior not initialized");
        }
        #endregion
        #endregion
        #region Private
        protected override void  OnCreate()
        {
            base.OnCreate();
            bool    isTestMode          =   false;
            bool    isFullScreenByDef   =   false;
            // Both the full-screen default and test mode are off for the behavior created here.
            SetBehavior(new AppodealAdBehavior(isFullScreenByDef, isTestMode));
            
        }
        #region Monobehavior
        private void OnEnable()
        {
            InAppController.OnPurchaseSuccesses     +=  CheckAdState;
        }
        private void OnDisable()
        {
            InAppController.OnPurchaseSuccesses     -=  CheckAdState;
            // Besides the purchase listener, this also detaches the forwarding of the behavior's
            // events.
            UnsubscribeEvents();
        }
        private void CheckAdState(ProductType product)
        {
            // Re-reads the ads flag after each successful purchase of any product; if ads are now
            // off, any visible banners are hidden.
            if (!IsAdActive)
            {
                Hide(AdType.Banner_bottom);
                Hide(AdType.Banner_top);
            }
        }
        #endregion
        #region Public
        /// <summary>
        /// Задать поведение для плагинов реализующих рекламу - при этом поведении автоматически подписываются ивенты различных аппов для учет просмотров
        /// </summary>
        /// <param name="newBehavior"></param>
        public void SetBehavior(IAdBehavior newBehavior)
        {
            // A null argument leaves the current behavior and its subscriptions untouched.
            if (newBehavior == null)
            {
                Debug.LogError("ADCONTROLLER::Can't set null behavior!");
                return;
            }
            //Очищаем ивенты
            if (_behavior != null)
            {
                // Old subscriptions are removed before the swap; otherwise the replaced behavior
                // would keep raising this controller's events.
                UnsubscribeEvents();
            }
            _behavior       =     newBehavior;
            //Подписываем на ивенуты
            SubscribeEvents();
        }
        #endregion
        #region Basic Ad Events
        private void SubscribeEvents  ()
        {
            if (_behavior == null)
            {
                Debug.LogError("ADCONTROLLER::Failed to subscribe ad behavior events");
                return;
            }
            // Each handler added here must be removed with the same method in UnsubscribeEvents,
            // or it stays attached.
            _behavior.OnClicked          +=  OnClickedhandler;
            _behavior.OnClosed           +=  OnClosedHandler;
            _behavior.OnFailedLoad       +=  OnFailedLoadHandler;
            _behavior.OnFinished         +=  OnFinishedHandler;
            _behavior.OnLoaded           +=  OnLoadedHandler;
            _behavior.OnRewardRecieved   +=  OnRewardRecievedHandler;
            _behavior.OnShowed           +=  OnShowedHandler;
        }
        private void UnsubscribeEvents()
        {
            if (_behavior == null)
            {
                Debug.LogError("ADCONTROLLER::Failed to unsubscribe ad behavior events");
                return;
            }
            _behavior.OnClicked          -=  OnClickedhandler;
            _behavior.OnClosed           -=  OnClosedHandler;
            _behavior.OnFailedLoad       -=  OnFailedLoadHandler;
            _behavior.OnFinished         -=  OnFinishedHandler;
            _behavior.OnLoaded           -=  OnLoadedHandler;
            _behavior.OnRewardRecieved   -=  OnRewardRecievedHandler;
            _behavior.OnShowed           -=  OnShowedHandler;
        }
        #endregion
        #region Init
        /// <summary>
        /// Request ad data
        /// </summary>
        /// <param name="levelId"></param>
        void OnLevelWasLoaded(int levelId)
        {
            // Once a check has succeeded, later scene loads skip it. While a check is pending, no
            // second one starts. After a failure, the next scene load tries again.
            if (!_isAdInitialized && !_isRequestStarted)
            {
                _isRequestStarted = true;
                InternetConnection.CheckConnection(InternetSuccesses, InternetFailed, InternetConnection.InternetFailedMessageType.none);
            }
        }
        private void InternetSuccesses()
        {
            _isRequestStarted   =   false;
            _isAdInitialized    =   true;
        }
        private void InternetFailed()
        {
            _isRequestStarted   =   false;
        }
        #endregion
        #region Ad callbacks
        private void OnLoadedHandler(AdType adType)
        {
            LogEvent("On loaded:" + adType);
            // The subscriber check happens inside the queued call, so it uses whatever subscribers
            // exist when the dispatcher runs it.
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                if (OnLoaded != null)
                {
                    OnLoaded(adType);
                }
            });
        }
        private void OnFailedLoadHandler(AdType adType)
        {
            LogEvent("On failed load:" + adType);
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                if (OnFailedLoad != null)
                {
                    OnFailedLoad(adType);
                }
            });
        }
        private void OnClosedHandler(AdType adType)
        {
            LogEvent("On closed:" + adType);
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                if (OnClosed != null)
                {
                    OnClosed(adType);
                }
            });
        }
        private void OnFinishedHandler(AdType adType)
        {
            LogEvent("On finished:" + adType);
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                if (OnFinished != null)
                {
                    OnFinished(adType);
                }
            });
        }
        private void OnShowedHandler(AdType adType)
        {
            LogEvent("On showed:" + adType);
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                if (OnShowed != null)
                {
                    OnShowed(adType);
                }
            });
        }
        private void OnClickedhandler(AdType adType)
        {
            LogEvent("On click:" + adType);
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                if (OnClicked != null)
                {
                    OnClicked(adType);
                }
            });
        }
        private void OnRewardRecievedHandler(int amount, string tag)
        {
            LogEvent("On reward:" + tag);
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                if (OnRewardRecieved != null)
                {
                    OnRewardRecieved(amount, tag);
                }
            });
        }
        #endregion
        #region MonoBehaviour
        private void Update()
        {
            // Adds each frame's duration to the timer, which starts at 180 seconds.
            CurrentAdTimer  +=  Time.deltaTime;
        }
        #endregion
        private void LogEvent(string msg)
       {
       }
        #endregion
        #endregion
    }
}
