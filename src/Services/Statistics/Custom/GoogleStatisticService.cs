/*
 * Sends analytics hits through the GoogleAnalyticsV4 singleton, writing each hit to the Unity log
 * first, and records a first-start event once per install using a PlayerPrefs flag.
 * StatisticController forwards its calls to it.
 */
using System;
using Com.Services.Statistics.Custom;
using UnityEngine;

namespace Com.Services.Statistics.Custom
{
    public class GoogleStatisticService : IStatisticController
    {
        private static string FirstStartPrefs = "STATISTIC_FIRST_START";

        /// <summary>
        /// Looked up on every use rather than cached, so each call reaches whatever instance
        /// getInstance returns at that moment.
        /// </summary>
        GoogleAnalyticsV4 _googleAnalytics
        {
            get
            {
                return GoogleAnalyticsV4.getInstance();
            }
        }

        public void LogEvent(string eventCatagory, string eventAction = "", string eventLabel = "", long eventValue = 0)
        {
            Debug.Log(String.Format("Log statistic event\neventCatagory = {0}\neventAction = {1}\neventLabel = {2}\neventValue = {3}", eventCatagory, eventAction, eventLabel, eventValue));
            _googleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory(eventCatagory).SetEventAction(eventAction).SetEventLabel(eventLabel).SetEventValue(eventValue));
        }

        public void LogTransaction(string transactionId, int price, string currencyCode)
        {
            Debug.Log("Log transaction " + transactionId + "\nprice = " + price + "\ncurrencyCode = " + currencyCode);
            // Revenue is the integer price as passed in; affiliation is a fixed store name, and
            // tax and shipping are always zero.
            _googleAnalytics.LogTransaction(new TransactionHitBuilder().SetTransactionID(transactionId).SetAffiliation("InGameStore").SetRevenue(price).SetTax(0).SetShipping(0).SetCurrencyCode(currencyCode));
        }

        public void LogScreen(string screen)
        {
            Debug.Log("Log screen " + screen);
            _googleAnalytics.LogScreen(screen);
        }

        public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
        {
            Debug.LogFormat("Log timing.\ncategory:{0}\ntimingIntervalInMS:{1}\ntimingName:{2}\ntimingLabel:{3}",timingCategory, timingInterval.ToString(), timingName, timingLabel);
            _googleAnalytics.LogTiming(new TimingHitBuilder().SetTimingCategory(timingCategory).
                                                    SetTimingInterval(timingInterval).
                                                    SetTimingName(timingName).SetTimingLabel(timingLabel));
        }

        /// <summary>
        /// An absent key reads as 0, so the event goes out on the first call, and setting the flag
        /// to 1 keeps later calls, in this run or later ones, from sending it again.
        /// </summary>
        public void CheckFirstStart()
        {
            if(PlayerPrefs.GetInt(FirstStartPrefs, 0) == 0)
            {
                LogEvent("FirstStart", "Start");
                PlayerPrefs.SetInt(FirstStartPrefs, 1);
            }
        }
    }
}
