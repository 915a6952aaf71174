using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// On entering, if the antenna quest object isn't Complete, it shows the riddle and waits 15
    /// seconds. It then marks itself Complete. Loading in the active state marks it Complete at
    /// once.
    /// </summary>
    public class QuestObjectAfterRepaierRouter : AbstractQuestObject
    {
        [SerializeField]
        private AbstractQuestObject _antenn = null;

        protected override IEnumerator EnterState()
        {
            if (this._antenn.State != QuestObjectState.Complete)
            {
                this.ShowRiddle();

                yield return new WaitForSeconds(15f);
            }

            this.State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            this.State = QuestObjectState.Complete;
        }
    }
}
