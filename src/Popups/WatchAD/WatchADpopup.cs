/*
 * Serves a popup tied to one serialized ad type. It calls the close callback stored through
 * SetOnCloseADCallback in three cases: the controller reports that ad type closed, the ad could
 * not be shown, or the UnlockAllGameLevels purchase succeeded. The callback may be unset, so each
 * call is null-checked.
 */
using UnityEngine;
using Com.Services.Advertisment;
using Com.Services.InApp;
using System;
/// <summary>
/// Manage common videoAD popup
/// </summary>
namespace Com.Popups.WatchAD
{
    public class WatchADpopup : MonoBehaviour
    {
        #region Fields
        #region Serialized
        [SerializeField]
        private AdType	_adType;
        #endregion
        #region Private
        /// <summary>
        /// Null until SetOnCloseADCallback is called; every trigger checks it before invoking.
        /// </summary>
        private Action _onCloseAdAction;
        #endregion
        #endregion
        #region MonoBehaviours
        #region Public
        //To buttons
        public void SetOnCloseADCallback(Action callback)
        {
            _onCloseAdAction	=	callback;
        }
        #endregion
        #region MonoBehaviour
        private void Awake()
        {
        }
        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void OnEnable()
        {
            // AdvertismentController.Instance must exist when this enables, because the
            // subscription is made through it.
            AdvertismentController.Instance.OnClosed			+=	OnAdClosedHandler;
            InAppController.OnPurchaseSuccesses					+=	OnPurchaseSuccessHandler;
        }
        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void OnDisable()
        {
            AdvertismentController.Instance.OnClosed			-=	OnAdClosedHandler;
            InAppController.OnPurchaseSuccesses					-=	OnPurchaseSuccessHandler;
        }
        #endregion
        #endregion
        #region Private
        /// <summary>
        /// Calls when IAB is been purchased - for destroy himself popup
        /// </summary>
        /// <param name="product"></param>
        private void OnPurchaseSuccessHandler(ProductType product)
        {
            // Successful purchases of other products are ignored.
            if (product	==	ProductType.UnlockAllGameLevels && _onCloseAdAction != null)
            {
                _onCloseAdAction();
            }
        }
        /// <summary>
        /// Calls when ad closes
        /// </summary>
        private void OnAdClosedHandler(AdType adType)
        {
            // The controller raises OnClosed for every ad type, so closes of other types are
            // filtered out here.
            if (adType != _adType)
            {
                return;
            }
            if (_onCloseAdAction != null)
            {
                _onCloseAdAction();  
            }
        }
        /// <summary>
        /// Show ad
        /// </summary>
        private void ShowAd()
        {
            // When no ad is ready, the callback runs at once; otherwise the popup would wait for a
            // close event that never comes.
            if (!AdvertismentController.Instance.IsAvailable(_adType))
            {
                if (_onCloseAdAction != null)
                {
                    _onCloseAdAction();
                }
                return;
            }
            // Show can also refuse because ads are switched off or the full-screen cooldown is
            // running, and that case ends the popup the same way.
            if (!AdvertismentController.Instance.Show(_adType))
            {
                if (_onCloseAdAction != null)
                {
                    _onCloseAdAction();
                }
            }
        }
        /// <summary>
        /// Buy full version
        /// </summary>
        private void BuyFullVersion()
        {
            InAppController.PurchaseProduct(ProductType.UnlockAllGameLevels);
        }
        #endregion
    }
}
