using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using Com.Services.Advertisment;

namespace Com.Popups.Tips
{
    /// <summary>
    /// Class hold and manage tips
    /// </summary>
    public class TipsManager : MonoBehaviour
    {
        #region Fields
        /// <summary>
        /// All three keys live in PlayerPrefs, so tips, cooldown start and watched ads survive app
        /// restarts.
        /// </summary>
        private const string	TipsCountPrefsName =					"TIPS";
        private const string	TipsLastUsageTimePrefsName =			"TIPS_LAST_TIME";
        private const string	WatchedAdsForCooldownPrefsName =		"TIPS_WATCHED_ADS_FOR_COOLDOWN";
        private const string	TipCooldownAdTag =						"tip_cooldown";
        /// <summary>
        /// The refill loop stops once the count reaches this cap; bought tips can raise the count
        /// above it.
        /// </summary>
        private const int		MaxCountFreeTips =						1;
        /// <summary>
        /// Cooldown length in hours, and also the InvokeRepeating interval in seconds for the
        /// countdown display.
        /// </summary>
        private const float		CoolDownTime =							1f;       
        /// <summary>
        /// Minutes taken off the cooldown per watched ad; six ads wipe out the whole hour.
        /// </summary>
        private const float		CoolDownAds =							10f;
        #region Private
        private static TipsManager 	_instance;
        #endregion
        #region Serialized
        [SerializeField]
        private tk2dTextMesh 				_coolDownTextMesh;
        [SerializeField]
        private tk2dUIProgressBar			_progressBar;
        [SerializeField]
        private List<GameObject>			_onCoolDownShowedObjects	=	new List<GameObject>();
        [SerializeField]
        private List<ButtonsWPs>			_buttonsWps					=	new List<ButtonsWPs>();
        #endregion
        #endregion
        #region Properties
        /// <summary>
        /// Tipses count
        /// </summary>
        public static int TipsCount
        {
            get
            {
                // With no saved value the player starts with one free tip.
                return PlayerPrefs.GetInt(TipsCountPrefsName, MaxCountFreeTips);
            }
            private set
            {
                // Subscribers are notified before the value is saved, and even when the value is
                // unchanged.
                if (OnTipsCountChange != null)
                {
                    OnTipsCountChange(value);
                }
                PlayerPrefs.SetInt(TipsCountPrefsName, value);
            }
        }
        /// <summary>
        /// Last time, when player used tip
        /// </summary>
        private static DateTime TipsLastUsageTime
        {
            get
            {
                // With no saved value this parses the current time, so the cooldown looks just
                // started; the saved string is read back in the culture it was written in.
                return			System.DateTime.Parse(PlayerPrefs.GetString(TipsLastUsageTimePrefsName, GetFormatString(DateTime.Now)), CultureInfo.InvariantCulture);
            }
            set
            {
                PlayerPrefs.SetString(TipsLastUsageTimePrefsName, GetFormatString(value));
            }
        }
        /// <summary>
        /// Time to reset tip in string from (minute:second)
        /// </summary>
        public static string TimeToResetTipString
        {
            get
            {
                TimeSpan span =	TimeToAddTip.Subtract(DateTime.Now);
                // Gives unpadded fields, so 5 minutes 3 seconds shows as "5:3"; hours are dropped.
                return	string.Format("{0}:{1}", span.Minutes, span.Seconds);
            }
        }
        /// <summary>
        /// Time to reset tip in seconds
        /// </summary>
        public static int TimeToResetTipInt
        {
            get
            {
                // Negative once the refill time has passed.
                return (int)TimeToAddTip.Subtract(DateTime.Now).TotalSeconds;
            }
        }
        /// <summary>
        /// Time to add tip
        /// </summary>
        private static DateTime TimeToAddTip
        {
            get
            {
                // Example: last use at 12:00 with 2 ads watched gives 12:00 + 60 min - 20 min =
                // 12:40.
                return TipsLastUsageTime.AddHours(CoolDownTime).AddMinutes(-CoolDownAds	*CountWatchedAds);
            }
        }
        /// <summary>
        /// Hold count rewarded ads which player watched for decreasing colldown of tips
        /// </summary>
        private static int CountWatchedAds
        {
            get
            {
                return	PlayerPrefs.GetInt(WatchedAdsForCooldownPrefsName, 0);
            }
            set
            {
                PlayerPrefs.SetInt(WatchedAdsForCooldownPrefsName, value);
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Arise on tips count change. Subscribers gets new count of tips
        /// </summary>
        public static event Action<int>	OnTipsCountChange;
        /// <summary>
        /// Arrises when user decided use Tip
        /// </summary>
        public static event Action		OnUseTip;
        #endregion
        #region Methods
        #region private
        /// <summary>
        /// Returns DateTime string in format MM/dd/yyyy HH:mm:ss
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        private static string GetFormatString(DateTime dateTime)
        {
            return	dateTime.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void OnEnable()
        {
            // Needs AdvertismentController.Instance to exist when this object is enabled.
            AdvertismentController.Instance.OnRewardRecieved	+=	OnWatchAds;
        }
        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void OnDisable()
        {
            AdvertismentController.Instance.OnRewardRecieved	-=	OnWatchAds;
        }
        /// <summary>
        /// Getting this instance
        /// </summary>
        private void Awake()
        {
            _instance			=	this;
            // Restores a tip that refilled while the app was closed, then sets up the cooldown
            // view.
            CheckRestoreTips();
        }
        #region Cooldown
        private void CheckRestoreTips()
        {
            if (TipsCount < 1)
            {
                // Adds at most enough to reach one tip, and only after a full hour past the refill
                // time; the clamp keeps the result from going below zero.
                TipsCount		+=	Mathf.Clamp((DateTime.Now-TimeToAddTip).Hours, 0, 1-TipsCount);
            }
            CheckTipsCooldown();
        }
        /// <summary>
        /// Check for cooldown and animate if needed
        /// </summary>
        private void CheckTipsCooldown()
        {
            if (TipsCount < 1)
            {
                _onCoolDownShowedObjects.ForEach(delegate(GameObject a) { a.SetActive(true); });
                // Wp1 is the button position while the cooldown is showing and Wp2 the normal one.
                _buttonsWps.ForEach(delegate(ButtonsWPs a) { LeanTween.moveLocal(a.Button, a.Wp1.localPosition, 0.1f); });
                // Ticks every second, with the first tick after a tenth of a second.
                InvokeRepeating("TipsCoolDown", CoolDownTime/10f, CoolDownTime);
            }
            else
            {
                _onCoolDownShowedObjects.ForEach(delegate(GameObject a) { a.SetActive(false); });
                _buttonsWps.ForEach(delegate(ButtonsWPs a) { LeanTween.moveLocal(a.Button, a.Wp2.localPosition, 0.1f); });
            }
        }
        /// <summary>
        /// Calls when colldown goes
        /// </summary>
        private void TipsCoolDown()
        {
            _coolDownTextMesh.text                          =	TimeToResetTipString;
            // Fraction of an hour still left; goes negative after the refill time until the tick
            // below catches it.
            _progressBar.Value                              =	TimeToResetTipInt/3600f;
            if (DateTime.Now > TimeToAddTip)
            {
                TipsCount++;
                // While still below the cap, the next refill cycle restarts from now with the ad
                // count cleared.
                if (TipsCount != MaxCountFreeTips)
                {
                    CountWatchedAds         =               0;
                    TipsLastUsageTime       =               DateTime.Now;
                }
            }
            if (TipsCount >= MaxCountFreeTips)
            {
                CancelInvoke("TipsCoolDown");
                _onCoolDownShowedObjects.ForEach(delegate(GameObject a) { a.SetActive(false); });
                _buttonsWps.ForEach(delegate(ButtonsWPs a) { LeanTween.moveLocal(a.Button, a.Wp2.localPosition, 0.1f); });
                _coolDownTextMesh.text	=	string.Empty;
            }
        }
        #endregion
        #endregion
        #region public
        /// <summary>
        /// Use Tip if have Tip in deposit
        /// </summary>
        public static void UseTip()
        {
            // Does nothing but log when no tips are left.
            if (TipsCount > 0)
            {
                // The ad count is cleared only when this use starts a fresh cooldown from a full
                // count.
                if (TipsCount == MaxCountFreeTips)
                {
                    CountWatchedAds  =  0;
                }
                TipsLastUsageTime    =  DateTime.Now;
                TipsCount--;
                // Static and callable before Awake or after the manager is gone, so the UI refresh
                // is skipped then.
                if (_instance != null)
                {
                    _instance.CheckTipsCooldown();
                }
                if (OnUseTip != null)
                {
                    OnUseTip();
                }	
                CommonPopupsManager.Close();
            }
            else
            {
                Debug.Log("Нет подсказок!");
            }
        }
        /// <summary>
        /// Calls when user watched ad to reduce cooldown
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="tag"></param>
        public static void OnWatchAds(int amount, string tag)
        {
            // Rewards for other tags are ignored here.
            if (string.Equals(tag, TipCooldownAdTag))
            {
                CountWatchedAds++;
            }
        }
        /// <summary>
        /// IAP event
        /// </summary>
        /// <param name="count"></param>
        public static void OnBuyTips(int count)
        {
            // Can push the count above the free cap.
            TipsCount					+=	count;
        }
        #endregion
        #endregion
        /// <summary>
        /// Send wps to lean tween for cooldown effects
        /// </summary>
        [Serializable]
        private struct ButtonsWPs
        {
            public GameObject	Button;
            public Transform	Wp1;
            public Transform	Wp2;
        }
    }
}
