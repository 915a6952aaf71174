/*
 * Offers free premium currency for watching a rewarded ad. Every 3 s it shows the button and
 * enables its collider only while a rewarded ad is available. A press shows the ad under the
 * "get_free_screws" tag, and the reward event, subscribed only while the button is enabled, adds
 * 75 units, animated between two points when both are known.
 */
using Com.Services.Advertisment;
using UnityEngine;

namespace Com.Popups
{
    public class StoreGetFreeScrews : AbstractButton
    {
        #region Variables&properties

        [SerializeField]
        private tk2dSprite _sprite;

        [SerializeField]
        private Transform _startScrewPos;

        [SerializeField]
        private Transform _endScrewPos;
        
        #endregion

        #region Unity methods

        protected override void OnEnable()
        {
            base.OnEnable();
            // OnDisable removes this same handler, so a disabled button no longer receives
            // rewards.
            SingletonMonoBehaviour<AdvertismentController>.Instance.OnRewardRecieved += AddScrews;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            SingletonMonoBehaviour<AdvertismentController>.Instance.OnRewardRecieved -= AddScrews;
        }

        private void Start()
        {
            var windowsPanel = FindObjectOfType<PremiumCurrencySceneView>();

            if (windowsPanel != null)
            {
                // When a currency view exists in the scene, its transform replaces the inspector's
                // end point as the target of the animation.
                _endScrewPos = windowsPanel.transform;
            }

            // The first check runs at 0.1 s, so the button's visibility is set almost immediately,
            // and then every 3 s after that.
            InvokeRepeating("CheckAdState", 0.1f, 3f);
        }

        private void CheckAdState()
        {
            var state = SingletonMonoBehaviour<AdvertismentController>.Instance.IsAvailable(AdType.Rewarded);
            _sprite.SetAlpha(state ? 1f : 0f);
            GetComponent<Collider>().enabled = state;
        }

        #endregion

        #region Overrides

        protected override void ButtonAction()
        {
            SingletonMonoBehaviour<AdvertismentController>.Instance.Show(AdType.Rewarded, "get_free_screws");
        }

        private void AddScrews(int amount, string tag)
        {
            // The tag filter skips rewards that were shown under other tags; the amount argument
            // is not used, and a fixed 75 is added.
            if (tag.Equals("get_free_screws"))
            {
                if (_startScrewPos != null && _endScrewPos != null)
                {
                    // Both points are needed for the animated add; if either is missing, the plain
                    // AddCurrency(75) call is used.
                    SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(75, _startScrewPos, _endScrewPos);
                }
                else
                {
                    SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(75);
                }
            }
        }

        #endregion
    }
}
