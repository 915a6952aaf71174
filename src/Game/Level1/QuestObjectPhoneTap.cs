using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On entering, waits a second, shows the riddle and waits another second. It then hides the
    /// scene object, repositions the world and shows the object again 3 seconds later. Exit
    /// re-enables scrolling.
    /// </summary>
    public class QuestObjectPhoneTap : TapQuestObject
    {
        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(1f);

            this.ShowRiddle();

            yield return new WaitForSeconds(1f);

            this.SetStateSceneObject(false);

            BaseQuestManager.WorldSetPosition(25f,3f,false);

            yield return new WaitForSeconds(3f);

            this.SetStateSceneObject(true);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            BaseQuestManager.SetScrollState(true);
        }

        protected override void LoadActive()
        {
            BaseQuestManager.WorldSetPosition(25f);
            // Scrolling stays off after a load until ExitState turns it back on.
            BaseQuestManager.SetScrollState(false);
        }

    }
}
