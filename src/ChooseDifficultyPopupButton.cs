/*
 * A difficulty button that passes the difficulty set in the inspector to
 * ChooseDifficultyPopupManager.ChooseDifficulty.
 */
using Com.Game.Serialization;
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyPopupButton : AbstractButton
    {
        #region Variables&properties

        [SerializeField] 
        private GameLevelsDifficulty _difficulty;

        [SerializeField]
        private ChooseDifficultyPopupManager _manager;

        #endregion

        #region Overrides

        protected override void ButtonAction()
        {
            _manager.ChooseDifficulty(_difficulty);
        }

        #endregion

    }
}
