/*
 * Google Play purchase manager. On Android the constructor registers every catalog product with
 * the billing client and connects. The connection callback requests product details, and that
 * callback copies prices into the catalog, announces the product list and restores owned
 * purchases. Each of these two callbacks unsubscribes itself so it runs once. Purchases go
 * straight to the client, and PurchaseSuccessful grants the product, shows the success dialog and
 * consumes consumables so they can be bought again.
 */
using System;
using System.Linq;
using UnityEngine;

namespace Com.Services.InApp
{
    public class GoogleInAppManager : AbstractInAppManager
    {
        private string _storeKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        public GoogleInAppManager() 
        {
            // On other platforms nothing is registered or connected, so no billing callbacks
            // arrive.
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidInAppPurchaseManager.ActionProductPurchased += PurchaseSuccessful;
                AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

                // add all the products in the list.
                foreach (BaseProductData product in InAppDictionary.GetProductData())
                {
                    GoogleProductTemplate tempPurchase = new GoogleProductTemplate();
                    tempPurchase.SKU = product.InAppId;
                    // Non-consumable catalog entries map to NonConsumable, and everything else
                    // maps to Consumable.
                    tempPurchase.ProductType = product is NonConcumableProductData ? AN_InAppType.NonConsumable : AN_InAppType.Consumable; 
                    AndroidInAppPurchaseManager.Client.AddProduct(tempPurchase);
                }

                AndroidInAppPurchaseManager.Client.Connect(_storeKey);
            }
        }

        protected override void Init()
        {
		            // NOTE THAT HERE WE ARE NOT USING INIT FUNCTION AS THE CONNECTION
            // WITH GOOGLE SERVICES IS ESTABLISHED IN THE CONSTRUCTOR
        }

        #region Billing connection

        void OnBillingConnected(BillingResult result) 
        {
            AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

            if (result.isSuccess) 
            {
                Log("OnBillingConnected successes");

                AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
                AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            } 
            else 
            {
                Log("OnBillingConnected failed");
            }
        }

        private void OnRetrieveProductsFinised(BillingResult result) 
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

            if (result.IsSuccess) 
            {
                Log("OnRetrieveProductsFinised successes");
                Log ("Products count = " + AndroidInAppPurchaseManager.Client.Inventory.Products.Count);

                // Set all product price
                foreach (GoogleProductTemplate product in AndroidInAppPurchaseManager.Client.Inventory.Products) 
                {
                    Log(product.SKU + " / " + product.LocalizedPrice);

                    BaseProductData pd = InAppDictionary.GetInAppDataByInAppId(product.SKU);
                    // Price takes the store's Price value as text, while LocalizedPrice is only
                    // logged. Currency takes the currency code.
                    pd.Price = product.Price.ToString();
                    pd.Currency = (product.PriceCurrencyCode);
                }

                InAppController.ProductListReceived();

                // Owned purchases are restored automatically as soon as product data is available.
                StartRestorePurchases();
            } 
            else 
            {
                Log("OnRetrieveProductsFinised failed");
            }
        }

        #endregion Billing connection

        /// <summary>
        /// Resolves the store id from the catalog entry for the enum and passes it to the client.
        /// The overlay stays up until PurchaseSuccessful runs.
        /// </summary>
        protected override void StartPurchase(ProductType productId)
        {
            string prodId = InAppDictionary.GetInAppDataByEnum(productId).InAppId;

            AndroidInAppPurchaseManager.Client.Purchase(prodId);
        }

        private void PurchaseSuccessful(BillingResult result)
        {
            // The overlay is hidden before the result is checked, so it is cleared on success and
            // failure alike.
            HideConnectionToStore();

            if(result.isSuccess) 
            { 
                BaseProductData productData = InAppDictionary.GetInAppDataByInAppId(result.purchase.SKU);
                ComplitePurchase(productData.InAppId);
                InAppController.SuccesBuy.Show();

                if (!(productData is NonConcumableProductData))
                {
                    Log(productData.InAppId + " consumed");

                    AndroidInAppPurchaseManager.Client.Consume(productData.InAppId);
                }
            }
            else
            {
                PurchaseCanceledOrFailed();
            }
        }

        /// <summary>
        /// Walks the client's inventory. Each Purchased non-consumable reruns its grant action and
        /// is marked purchased, while consumables in that state are consumed without running their
        /// grant action. No result dialog is shown here; the overlay is simply hidden.
        /// </summary>
        protected override void StartRestorePurchases()
        {
            foreach(GooglePurchaseTemplate google_purchase in AndroidInAppPurchaseManager.Client.Inventory.Purchases)
            {
                if(google_purchase.State == GooglePurchaseState.Purchased)
                {
                    BaseProductData productData = InAppDictionary.GetInAppDataByInAppId(google_purchase.SKU);

                    if (productData is NonConcumableProductData)
                    {
                        Log(google_purchase.SKU + " restored");

                        productData.OnPurchaseAction();

                        ((NonConcumableProductData)productData).IsPurchased = true;
                    }
                    else
                    {
                        Log(productData.InAppId + " consumed");

                        AndroidInAppPurchaseManager.Client.Consume(productData.InAppId);
                    }
                }
            }
            HideConnectionToStore();
        }
    }
}
