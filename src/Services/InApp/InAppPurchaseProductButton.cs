/*
 * Price button for one product. It reads the catalog entry in Start and redraws the price whenever
 * the product list arrives or its own product is bought. Pressing it starts a purchase through
 * InAppController.
 */
using UnityEngine;

namespace Com.Services.InApp
{
    public class InAppPurchaseProductButton : AbstractButton
    {
        [SerializeField]
        private ProductType _productType;

        [SerializeField]
        private tk2dTextMesh _priceTextMesh;

        private BaseProductData _productData;

        protected override void OnEnable()
        {
            base.OnEnable();

            // Subscribed while enabled and removed in OnDisable, so disabled buttons do not react.
            InAppController.OnProductListReceived += PriceRefresh;
            InAppController.OnPurchaseSuccesses += PurchaseComplete;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            InAppController.OnProductListReceived -= PriceRefresh;
            InAppController.OnPurchaseSuccesses -= PurchaseComplete;
        }

        protected virtual void Start()
        {
            _productData = InAppDictionary.GetInAppDataByEnum(_productType);

            PriceRefresh();
        }

        private void PurchaseComplete(ProductType productType)
        {
            // Purchases of other products are ignored.
            if (productType == _productType) PriceRefresh();
        }

        private void PriceRefresh()
        {
            if (_priceTextMesh == null) return;

            // Consumables always show price and currency. A purchased non-consumable instead gets
            // its collider disabled and the localized bought label at 0.8 scale, so it cannot be
            // pressed again.
            if (_productData.IsConcumable)
            {
                _priceTextMesh.text = string.Format("{0} {1}", _productData.Price, _productData.Currency);
            }
            else
            {
                if ((_productData as NonConcumableProductData).IsPurchased)
                {
                    GetComponent<Collider>().enabled = false;

                    _priceTextMesh.text = SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.Bought");
                    _priceTextMesh.scale = new Vector3(0.8f, 0.8f, 1);
                }
                else
                {
                    _priceTextMesh.text = string.Format("{0} {1}", _productData.Price, _productData.Currency);
                }
            }
        }

        protected override void ButtonAction()
        {
            InAppController.PurchaseProduct(_productType);
        }
    }
}
