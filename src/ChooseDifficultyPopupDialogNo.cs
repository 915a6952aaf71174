/*
 * The dialog's No button; it closes the popup without raising the difficulty event.
 */
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyPopupDialogNo : AbstractButton
    {
        [SerializeField]
        private ChooseDifficultyPopupManager _manager;

        #region Overrides

        protected override void ButtonAction()
        {
            _manager.DialogResultNo();
        }

        #endregion

    }
}
