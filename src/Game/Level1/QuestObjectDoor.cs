namespace Com.Game.Level1
{
    using System.Collections;

    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Quest object 56 - Use grinder to door
    /// </summary>
    public class QuestObjectDoor : TapQuestObject
    {
        /// <summary>
        /// Enters the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator EnterState()
        {
            // Moves the world to position 0 over 3 seconds; the riddle waits those same 3 seconds.
            BaseQuestManager.WorldSetPosition(0, 3, false);
            yield return new WaitForSeconds(3);
            this.ShowRiddle();
        }

        /// <summary>
        /// On load the camera jumps straight to position 0 and scrolling stays locked, as at the
        /// end of EnterState.
        /// </summary>
        protected override void LoadActive()
        {
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(0);
        }
    }
}
