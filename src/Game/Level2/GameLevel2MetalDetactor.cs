namespace Com.Game.Level2
{
    using System.Collections;
    using Com.Plugins.Quest;
    using UnityEngine;

    /// <summary>
    /// Game level 2 metal detactor.
    /// </summary>
    public class GameLevel2MetalDetactor : PickUpObject
    {
        /// <summary>
        /// The chest loot.
        /// </summary>
        [SerializeField]
        private GameObject _chestLoot = null;

        /// <summary>
        /// Enters the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator EnterState()
        {
            // Shows the chest loot one frame after entry.
            yield return new WaitForSeconds(0);
            this._chestLoot.SetActive(true);
        }

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator ExitState()
        {
            // Grants the achievement and completes the quest before the popup, which follows 1.5
            // seconds later.
            AchievementDictionary.AchiveAction(AchievementId.GameLevel2Complete);
            BaseQuestManager.CompleteQuest();
            yield return new WaitForSeconds(1.5f);
            CommonPopupsManager.ShowPopup(PopupId.CommonGameLevelComplete);
        }

        /// <summary>
        /// Loads the active.
        /// </summary>
        protected override void LoadActive()
        {
            // On load the loot is shown, as EnterState would show it.
            this._chestLoot.SetActive(true);
        }
    }
}
