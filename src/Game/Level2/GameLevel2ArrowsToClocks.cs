/*
 * Clock arrows step: one frame after exit, the arrow sprites are shown with ShowFromAlpha(0.2f).
 * LoadComplete sets them straight to alpha 1 when a finished state is loaded.
 */
using Com.Plugins.Sound;
namespace Com.Game.Level2
{
    using System.Collections;
    using System.Collections.Generic;

    using Com.Game.Quest;
    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Game level 2 arrows to clocks.
    /// </summary>
    public class GameLevel2ArrowsToClocks : UsePanelPartQuestObject
    {
        /// <summary>
        /// The arrows.
        /// </summary>
        [SerializeField]
        private List<tk2dSprite> _arrows;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            this._arrows.ForEach(a => a.ShowFromAlpha(0.2f));
        }

        protected override void LoadComplete()
        {
            // No animation on load; the arrows appear at full alpha at once.
            this._arrows.ForEach(a => a.SetAlpha(1));
        }
    }
}
