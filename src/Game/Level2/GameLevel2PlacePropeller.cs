/*
 * Shows the propeller by enabling every renderer in _propellerSprites. ExitState does this after a
 * one-frame yield, and LoadComplete does it at once.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2PlacePropeller : UsePanelPartQuestObject
    {
        [SerializeField]
        List<Renderer> _propellerSprites;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _propellerSprites.ForEach(a => a.enabled = true);
        }

        protected override void LoadComplete()
        {
            _propellerSprites.ForEach(a => a.enabled = true);
        }
    }
}
