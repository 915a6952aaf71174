/*
 * On exit, grants the level-complete achievement and completes the quest. After 1.5 seconds it
 * shows the level-complete popup.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    public class QuestObjectAqualung : PickUpObject
    {
        protected override IEnumerator ExitState()
        {
            AchievementDictionary.AchiveAction(AchievementId.GameLevel1Complete);
            BaseQuestManager.CompleteQuest();
            yield return new WaitForSeconds(1.5f);
            CommonPopupsManager.ShowPopup(PopupId.CommonGameLevelComplete, 0f);
        }
    }
}
