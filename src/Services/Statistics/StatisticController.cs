/*
 * Single entry point for analytics: each call is forwarded, in list order, to every registered
 * service. The list is filled in OnCreate, and the Google service is the only one added there.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Services.Statistics.Custom;

namespace Com.Services.Statistics
{
    public class StatisticController : SingletonMonoBehaviour<StatisticController>, IStatisticController
    {
        /// <summary>
        /// Services added later would miss the first-start check, which runs once inside OnCreate.
        /// </summary>
        private List<IStatisticController> _services = new List<IStatisticController>();

        protected override void OnCreate()
        {
            base.OnCreate();

            _services.Add(new GoogleStatisticService());

            // Must follow the Add above; called earlier, the loop would find no service and the
            // first-start event would not be sent in this run.
            CheckFirstStart();
        }

        public void LogEvent(string eventCatagory, string eventAction = "", string eventLabel = "", long eventValue = 0)
        {
            foreach (var service in _services)
            {
                service.LogEvent(eventCatagory, eventAction, eventLabel, eventValue);
            }
        }

        public void LogTransaction(string transactionId, int price, string currencyCode)
        {
            foreach (var service in _services)
            {
                service.LogTransaction(transactionId, price, currencyCode);
            }
        }

        public void LogScreen(string screen)
        {
            foreach (var service in _services)
            {
                service.LogScreen(screen);
            }
        }

        public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
        {
            foreach (var service in _services)
            {
                service.LogTiming(timingCategory, timingInterval, timingName, timingLabel);
            }
        }

        public void CheckFirstStart()
        {
            foreach (var service in _services)
            {
                service.CheckFirstStart();
            }
        }
    }
}
