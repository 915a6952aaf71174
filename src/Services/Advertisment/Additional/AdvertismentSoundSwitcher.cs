/*
 * Mutes all game audio while a full-screen ad is shown by setting AudioListener.volume to 0 when
 * the controller reports an ad showed, and back to 1 when it closes. Events for None and the two
 * banner types are ignored, so banners never change the volume.
 */
using UnityEngine;

namespace Com.Services.Advertisment.Additional
{
    public sealed class AdvertismentSoundSwitcher : SingletonMonoBehaviour<AdvertismentSoundSwitcher>
    {
        #region MonoBehaviour
        #region private
        /// <summary>
        /// Subscribe to events
        /// </summary>
        private void OnEnable()
        {
            // The subscription goes through AdvertismentController.Instance, so that controller
            // must exist before this component enables.
            AdvertismentController.Instance.OnClosed        +=  OnClosedHandler;
            AdvertismentController.Instance.OnShowed        +=  OnShowedHandler;
        }
        /// <summary>
        /// Unsubscribe from events
        /// </summary>
        private void OnDisable()
        {
            AdvertismentController.Instance.OnClosed        -=  OnClosedHandler;
            AdvertismentController.Instance.OnShowed        -=  OnShowedHandler;
        }
        #region Callbacks
        private void OnClosedHandler(AdType ad)
        {
            if (ad == AdType.None || ad == AdType.Banner_top || ad == AdType.Banner_bottom)
            {
                return;
            }
            // Closing sets the volume to 1, not to whatever it was before the ad.
            SetGameSound(true);
        }
        private void OnShowedHandler(AdType ad)
        {
            if (ad == AdType.None ||ad == AdType.Banner_top || ad == AdType.Banner_bottom)
            {
                return;
            }
            SetGameSound(false);
        }
        #endregion
        #endregion
        #endregion
        #region Methods
        #region private
        /// <summary>
        /// Sounds on/off
        /// </summary>
        /// <param name="isEnabled"></param>
        private void SetGameSound(bool isEnabled)
        {
            // Changes the global listener volume, which affects every audio source in the scene.
            AudioListener.volume	=	isEnabled? 1f: 0f;
        }
        #endregion
        #endregion
    }
}
