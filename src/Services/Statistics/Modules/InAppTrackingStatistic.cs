/*
 * While enabled, logs an analytics event for each successful purchase reported by InAppController,
 * with the action built from a prefix plus the product's enum name.
 */
using Com.Services.InApp;
using UnityEngine;

namespace Com.Services.Statistics.Modules
{
    public class InAppTrackingStatistic : MonoBehaviour
    {
        [SerializeField] private string _eventCategory;
        [SerializeField] private string _eventActionPrefix;
        [SerializeField] private string _eventLabel;

        void OnEnable()
        {
            InAppController.OnPurchaseSuccesses += OnProductSuccessBuyHandler;
        }

        void OnDisable()
        {
            InAppController.OnPurchaseSuccesses -= OnProductSuccessBuyHandler;
        }

        private void OnProductSuccessBuyHandler(ProductType product)
        {
            // With prefix "buy_" and a product value named Coins the action becomes "buy_Coins";
            // the event value is always 0.
            StatisticController.Instance.LogEvent(_eventCategory, _eventActionPrefix + product.ToString(), _eventLabel, 0);
        }
    }
}
