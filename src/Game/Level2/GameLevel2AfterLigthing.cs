/*
 * Timer step: it completes itself 16 s after entry, and LoadActive restarts the full 16 s wait
 * after a load.
 */
namespace Com.Game.Level2
{
    using System.Collections;
    using Com.Plugins.Quest;
    using UnityEngine;

    /// <summary>
    /// Game level 2 after lighting.
    /// </summary>
    public class GameLevel2AfterLigthing : AbstractQuestObject
    {
        protected override IEnumerator EnterState()
        {
            // The wait is not shortened on reload, because LoadActive runs this same coroutine.
            yield return new WaitForSeconds(16);
            this.State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            this.StartCoroutine(this.EnterState());
        }
    }
}
