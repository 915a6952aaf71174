/*
 * Resets the linked level on exactly the third tap. The counter never goes back, so later taps do
 * nothing for the rest of this object's life.
 */
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class ResetLevelButton : AbstractButton
    {
        [SerializeField]
        private MenuChooseLevelPreview _level;
        private int _countTap;

        protected override void ButtonAction()
        {
            _countTap += 1;

            if (_countTap == 3)
            {
                _level.ResetGameLevel();
            }
        }
    }
}
