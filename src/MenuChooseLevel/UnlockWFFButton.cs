/*
 * Marks the linked level complete on exactly the third tap; further taps do nothing because the
 * counter only grows.
 */
using Com.Game.Data;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class UnlockWFFButton : AbstractButton
    {
        [SerializeField]
        private MenuChooseLevelPreview _level;
        private int _countTap;

        protected override void ButtonAction()
        {
            _countTap += 1;

            if (_countTap == 3)
            {
                _level.LevelData.IsComplete = true;
            }
        }
    }
}
