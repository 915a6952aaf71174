/*
 * On entry it locks scrolling at position 38 and shows the riddle after 1 s. LoadActive applies
 * the same lock and position and also hides the helper.
 */
namespace Com.Game.Level1
{
    using System.Collections;
    using Com.Plugins.Quest;
    using UnityEngine;

    public class QuestObjectTapSwitcher : TapQuestObject
    {
        protected override IEnumerator EnterState() 
        {
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(38);
            yield return new WaitForSeconds(1f);
            this.ShowRiddle();
        }

        protected override void LoadActive()
        {
            InventoryManager.Instance.HidePomogator(0);
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(38);
        }
    }
}
