/*
 * App Store purchase manager whose state lives in static fields shared by all instances.
 * Construction loads the product id list and requests product data. StartPurchase either buys at
 * once or, until data has arrived, remembers the id and requests the data again. Restoring resets
 * two counters that CheckRestoredTransaction reads later, after InAppController's delay, to choose
 * which dialog to show. The cancel, failure and error handlers notify the controller where needed
 * and hide the store overlay.
 */
using System;
using UnityEngine;

namespace Com.Services.InApp
{
    /// <summary>
    /// Represents methods for purchases in AppStoreKit.
    /// </summary>
    public class AppStoreInAppManager : AbstractInAppManager
    {
        #region in app actions

        /// <summary>
        /// Occurs on product list received successfully.
        /// </summary>
        public static event Action productListReceivedSuccesses;

        #endregion in app actions

        private static bool _isRecivedData = false;

        private static string[] _productIdentifiers = null;

        private static int _countRestoredTransaction = 0;
        private static int _countAlreadyRestoredTransaction = 0;

        /// <summary>
        /// Set when a purchase is requested before product data has arrived; it is used together
        /// with _tmpProductIdentifier.
        /// </summary>
        private static bool _goToPurchaseAfterReceiveProductData = false;

        public AppStoreInAppManager()
        {
            Init();
        }

        protected override void Init()
        {
            _productIdentifiers = InAppDictionary.GetProductIdArray();

            RequestProductData();
        }

        private static string
            _tmpProductIdentifier = string.Empty;

        private static void RequestProductData()
        {
        }

        private void ProductListReceivedFaild(string error)
        {
            HideConnectionToStore();

            Debug.Log("Received product data failed with error: " + error);
        }

        /// <summary>
        /// For example, a ScrewPack1 request while _isRecivedData is false stores that product's
        /// store id in _tmpProductIdentifier, sets the flag, and asks for product data again
        /// instead of purchasing.
        /// </summary>
        protected override void StartPurchase(ProductType productType)
        {
            string identifier = InAppDictionary.GetInAppIdByEnum(productType);

            if (_isRecivedData) Purchase(identifier);
            else
            {
                _goToPurchaseAfterReceiveProductData = true;
                _tmpProductIdentifier = identifier;

                RequestProductData();
            }
        }

        private void Purchase(string productId)
        {
        }

        private void PurchaseCancelled(string error)
        {
            PurchaseCanceledOrFailed();
            HideConnectionToStore();

            Debug.Log("Purchase Cancelled with error: " + error);
        }

        private void PurchaseFailed(string error)
        {
            PurchaseCanceledOrFailed();
            HideConnectionToStore();

            Debug.Log("Purchase Failed with error: " + error);
        }

        /// <summary>
        /// Only resets the counters, so the restored and already-restored tallies start from zero
        /// for this restore.
        /// </summary>
        protected override void StartRestorePurchases()
        {
            _countRestoredTransaction = 0;
            _countAlreadyRestoredTransaction = 0;
        }

        private void RestoreTransactionsFinished()
        {
            /// <summary>
            /// On Restore Transactions Finished callback
            /// We call this method after request restore all purchases.
            /// </summary>
            InAppController.StartCheckRestoredTransaction();
        }



        /// <summary>
        /// Restored transactions take precedence. With 2 restored and 1 already restored, the
        /// success dialog shows; with 0 and 1, the already-restored dialog shows; with 0 and 0, the
        /// nothing-to-restore dialog shows. The overlay is hidden in every case.
        /// </summary>
        public override void CheckRestoredTransaction()
        {
            if (_countRestoredTransaction > 0)
            {
                InAppController.SuccesRestore.Show();
            }
            else
                if (_countAlreadyRestoredTransaction > 0)
                {
                    InAppController.AlreadyRestored.Show();
                }
                else
                {
                    InAppController.NothingToRestore.Show();
                }

            HideConnectionToStore();
        }

        private void RestoreTransactionsFailed(string error)
        {
            HideConnectionToStore();

            Debug.Log("Restore transactions failed with error: " + error);
        }

        public override void ShowProgressActivity()
        {
            // Empty implementation
        }

        public override void HideProgressActivity()
        {
            // Empty implementation
        }
    }
}
