/*
 * Toggles the _smoke object. EnterState and LoadActive switch it on, and EnterState first yields
 * one frame. ExitState switches it off after a one-frame yield.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2RepairFan : UsePanelPartQuestObject
    {
        /// <summary>
        /// The smoke.
        /// </summary>
        [SerializeField]
        GameObject _smoke;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0);
            _smoke.SetActive(true);
        }

        /// <summary>
        /// Leaving the state removes the smoke shown since entering it.
        /// </summary>
        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _smoke.SetActive(false);
        }

        protected override void LoadActive()
        {
            _smoke.SetActive(true);
        }
    }
}
