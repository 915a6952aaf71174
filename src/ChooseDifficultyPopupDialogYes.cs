/*
 * The dialog's Yes button; it completes the choice, raising the event with the difficulty cached
 * earlier.
 */
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyPopupDialogYes : AbstractButton
    {
        #region Variables&properties

        [SerializeField]
        private ChooseDifficultyPopupManager _manager;

        #endregion


        #region Overrides

        protected override void ButtonAction()
        {
            _manager.DialogResultYes();
        }

        #endregion

    }
}
