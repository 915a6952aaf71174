using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    /// <summary>
    /// Shows the broken-router object while active, both on entering and on loading the active
    /// state, and hides it on exit.
    /// </summary>
    public class QuestObjectRouter : UsePanelPartQuestObject
    {
        [SerializeField]
        private GameObject _brokenGO = null;

        protected override IEnumerator EnterState()
        {
            this._brokenGO.SetActive(true);

            yield return new WaitForSeconds(0f);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);

            this._brokenGO.SetActive(false);
        }

        protected override void LoadActive()
        {
            this._brokenGO.SetActive(true);
        }
    }
}
