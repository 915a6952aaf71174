/*
 * An answer button for the arithmetic check: its Label is written by ChooseDifficultyPopupManager,
 * and a press sends this button back for comparison.
 */
using Com;
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyAgeControlButton : AbstractButton
    {
        [SerializeField] 
        private ChooseDifficultyPopupManager _manager;

        #region Variables&properties

        public tk2dTextMesh Label;
        #endregion

        #region Overrides

        protected override void ButtonAction()
        {
            _manager.CompareAnswer(this);
        }

        #endregion

    }
}
