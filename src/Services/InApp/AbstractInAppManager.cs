/*
 * Base for store-specific purchase managers. The public entry points show the store-connection
 * overlay through InAppController, then hand off to the subclass's StartPurchase or
 * StartRestorePurchases. Protected helpers let subclasses report completed, cancelled or failed
 * purchases back to the controller.
 */
using UnityEngine;

namespace Com.Services.InApp
{
    public abstract class AbstractInAppManager
    {
        /// <summary>
        /// Only logs. It does not call Init, which AppStoreInAppManager runs from its own
        /// constructor.
        /// </summary>
        public void StartInit()
        {
            Debug.Log("InApp Manager init");
        }

        protected abstract void Init();

        public void PurchaseProduct(ProductType productType)
        {
            ShowConnectionToStore();

            StartPurchase(productType);
        }

        /// <summary>
        /// Runs the product's grant action first, then marks non-consumables as purchased, and
        /// raises the success event last so listeners see the updated state.
        /// </summary>
        protected void ComplitePurchase(string productId)
        {
            // find item
            var product = InAppDictionary.GetInAppDataByInAppId(productId);

            product.OnPurchaseAction();

            if (!product.IsConcumable) ((NonConcumableProductData)product).IsPurchased = true;

            InAppController.PurchaseSuccesses(product.InApp);		
        }

        protected void PurchaseCanceledOrFailed()
        {
            InAppController.PurchaseCanceledOrFailed();
        }

        protected void ShowConnectionToStore()
        {
            InAppController.ShowConnectionToStore();
        }

        protected void HideConnectionToStore()
        {
            InAppController.HideConnectionToStore();
        }

        protected abstract void StartPurchase(ProductType productType);

        public void RestorePurchases()
        {
            ShowConnectionToStore();

            StartRestorePurchases();
        }

        protected abstract void StartRestorePurchases();

        public virtual void CheckRestoredTransaction() { }

        public virtual void ShowProgressActivity() { }

        public virtual void HideProgressActivity() { }

        protected void Log(string message)
        {
        }
    }
    
}
