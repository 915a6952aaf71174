/*
 * Reveals the placed bolts. ExitState calls ShowFromAlpha(0.2f) on every bolt sprite, and
 * LoadComplete sets their alpha to 1 directly.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3BoltsPlaced : UsePanelPartQuestObject
    {
        /// <summary>
        /// The bolts.
        /// </summary>
        [SerializeField]
        List<tk2dSprite> _bolts;

        protected override IEnumerator ExitState()
        {
            _bolts.ForEach(a => a.ShowFromAlpha(0.2f));
            // The fades are started before this yield, so they begin without waiting a frame.
            yield return new WaitForSeconds(0);
        }

        protected override void LoadComplete()
        {
            _bolts.ForEach(a => a.SetAlpha(1));
        }
    }
}
