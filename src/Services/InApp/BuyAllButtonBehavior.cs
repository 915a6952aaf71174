/*
 * Hides a button once it no longer applies: when the tracked non-consumable product is purchased,
 * or when GameLevel3 is no longer Locked. The check runs on Awake and again on each purchase
 * success while the object is enabled. It never reactivates the object.
 */
using UnityEngine;

namespace Com.Services.InApp
{
    public class BuyAllButtonBehavior : MonoBehaviour
    {
        [SerializeField]
        private ProductType _trackingInApp;

        void Awake()
        {
            CheckState();
        }

        void OnEnable()
        {
            InAppController.OnPurchaseSuccesses += OnPurchaseSuccessHandler;
        }

        void OnDisable()
        {
            InAppController.OnPurchaseSuccesses -= OnPurchaseSuccessHandler;
        }

        private void OnPurchaseSuccessHandler(ProductType product)
        {
            CheckState();
        }

        private void CheckState()
        {
            NonConcumableProductData product = InAppDictionary.GetInAppDataByEnum(_trackingInApp) as NonConcumableProductData;

            // For a consumable product the cast yields null, so only the level check applies.
            if (product != null && product.IsPurchased)
            {
                gameObject.SetActive(false);
                return;
            }

            var gameLevel = GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel3);
            if(gameLevel.LevelState != GameLevelState.Locked)
            {
                gameObject.SetActive(false);
                return;
            }
        }
    }
}
