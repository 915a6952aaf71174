/*
 * Purchase button on a locked level preview. While the level is Locked it shows its product's
 * store price and sends a purchase request on tap. In any other state it disables and deactivates
 * itself.
 */
using Com.Services.InApp;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class LevelPreviewUnlockLevelButton : LevelPreviewBaseButton
    {
        [SerializeField]
        private tk2dTextMesh _priceLabel;
        [SerializeField]
        private ProductType _productType;

        protected override void OnEnable()
        {
            base.OnEnable();
            InAppController.OnProductListReceived += PriceLabelRefresh;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            InAppController.OnProductListReceived -= PriceLabelRefresh;
        }

        private void PriceLabelRefresh()
        {
            var priceLabel = InAppDictionary.GetInAppDataByEnum(_productType);

            // Shows the price and the currency separated by a space, as returned for this product
            // type.
            _priceLabel.text = string.Format("{0} {1}", priceLabel.Price, priceLabel.Currency);
        }

        protected override void RefreshState(GameLevelState levelState)
        {
            switch (levelState)
            {
                case GameLevelState.Locked:
                    PriceLabelRefresh();
                    SetState(true);
                    break;
                default:
                    GetComponent<Collider>().enabled = false;
                    SetState(false);
                    // Deactivating the object runs OnDisable, which unsubscribes from the preview
                    // and the store. The button then ignores state changes until it is enabled
                    // again.
                    gameObject.SetActive(false);
                    break;
            }
        }

        protected override void StartLevel()
        {
            if (_levelPreview.LevelData.LevelState != GameLevelState.Locked)
            {
                return;
            }
            InAppController.PurchaseProduct(_productType);
        }
    }
}
