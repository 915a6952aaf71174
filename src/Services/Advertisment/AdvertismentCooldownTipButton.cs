/*
 * Makes a button that starts a rewarded ad tagged "tip_cooldown". Every 5 seconds it checks
 * availability and turns the button's collider on or off to match. TipsManager counts a reward
 * toward shortening the tip cooldown only when it carries this tag.
 */
using UnityEngine;
/// <summary>
/// Show AD cooldown for tip button
/// </summary>
namespace Com.Services.Advertisment
{
    public class AdvertismentCooldownTipButton : AbstractButton
    {
        #region MonoBehaviour
        #region Private
        private void Start()
        {
            // The first check runs 0.1 seconds after Start, so the button state is right almost at
            // once.
            InvokeRepeating("CheckRewardAd", 0.1f, 5);
        }
        /// <summary>
        /// Check AD enabled
        /// </summary>
        private void CheckRewardAd()
        {
            if(AdvertismentController.Instance.IsAvailable(AdType.Rewarded))
            {
                GetComponent<Collider>().enabled	=	true;
            }
            else
            {
                GetComponent<Collider>().enabled	=	false;
            }
        }
        /// <summary>
        /// Show AD
        /// </summary>
        protected override void ButtonAction()
        {
            // This overload skips both the disabled-ads flag and the cooldown for Rewarded.
            AdvertismentController.Instance.Show(AdType.Rewarded, "tip_cooldown");
        }
        #endregion
        #endregion
    }
}
