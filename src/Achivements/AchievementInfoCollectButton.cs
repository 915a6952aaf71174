/*
 * A collect button whose label, sprite and collider are driven by the achievement popup, and whose
 * press is handed back to that popup's ReciveAchive.
 */
using Com;
using Com.Achivements;
using SmartLocalization;
using UnityEngine;

namespace Com.Achivements
{
    public class AchievementInfoCollectButton : AbstractButton
    {
        #region Variables&properties

        [SerializeField] 
        private tk2dTextMesh _label;

        [SerializeField] 
        private tk2dBaseSprite _collectButton;

        [SerializeField]
        private Collider _collectButtonCollider;

        [SerializeField]
        private AchievementInfoPopupManager _popupManager;

        #endregion

        #region Public methods

        /// <summary>
        /// The state picks sprite 13 when true and 15 when false, and the collider is enabled only
        /// in the true state.
        /// </summary>
        public void SetState(bool state, string text)
        {
            _label.text = text;
            _collectButton.SetSprite(state ? 13 : 15);
            _collectButtonCollider.enabled = state;
        }

        #endregion

        #region Overrides

        protected override void ButtonAction()
        {
            _popupManager.ReciveAchive();
        }

        #endregion
    }
}
