/*
 * Ends level 3 on pickup. ExitState records the GameLevel3Complete achievement, completes the
 * quest, and shows the level-complete popup after 1.5 seconds.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    /// <summary>
    /// Game level3 pick up chip.
    /// </summary>
    public class GameLevel3PickUpChip : PickUpObject
    {
        protected override IEnumerator ExitState()
        {
            AchievementDictionary.AchiveAction(AchievementId.GameLevel3Complete);
            BaseQuestManager.CompleteQuest();
            yield return new WaitForSeconds(1.5f);
            CommonPopupsManager.ShowPopup(PopupId.CommonGameLevelComplete, 0f);
        }
    }
}
