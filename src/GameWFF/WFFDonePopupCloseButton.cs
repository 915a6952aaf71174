using UnityEngine;
/// <summary>
/// Button at the end popup of WFF game
/// </summary>
namespace Com.GameWFF
{
    public class WFFDonePopupCloseButton : AbstractButton
    {
        #region Fields
        [SerializeField]
        private WFFDonePopupManager _manager;
        #endregion
        #region Methods
        #region protected
        /// <summary>
        /// Close and go menu
        /// </summary>
        protected override void ButtonAction()
        {
            // The manager's guard prevents a second level load.
            _manager.ClosePopup();
        }
        #endregion
        #endregion
    }
}
