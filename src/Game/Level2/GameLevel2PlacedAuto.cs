/*
 * Activates the _auto object. ExitState does this after a one-frame yield, and LoadComplete does
 * it immediately on load.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2PlacedAuto : UsePanelPartQuestObject
    {
        [SerializeField]
        GameObject _auto;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _auto.SetActive(true);
        }

        protected override void LoadComplete()
        {
            _auto.SetActive(true);
        }
    }
}
