/*
 * Timer step: it completes itself 10 s after entry, and LoadActive restarts the full 10 s wait
 * after a load.
 */
namespace Com.Game.Level2
{
    using System.Collections;
    using Com.Plugins.Quest;
    using UnityEngine;

    /// <summary>
    /// Game level 2 after aquarium.
    /// </summary>
    public class GameLevel2AfterAquarium : AbstractQuestObject
    {
        protected override IEnumerator EnterState()
        {
            // The wait is not shortened on reload, because LoadActive runs this same coroutine.
            yield return new WaitForSeconds(10);
            this.State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            this.StartCoroutine(this.EnterState());
        }
    }
}
