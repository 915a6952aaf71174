/*
 * Aquarium cleaning step: one frame after exit, the grime sprites are hidden with
 * HideToAlpha(0.2f). LoadComplete sets them to alpha 0 directly when a completed step is loaded.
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
    /// Quest object 25 - Clearing aquarium
    /// </summary>
    public class GameLevel2ClearingAquarium : UsePanelPartQuestObject
    {
        [SerializeField]
        private List<tk2dSprite> _grim = null;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            this._grim.ForEach(a => a.HideToAlpha(0.2f));
        }

        protected override void LoadComplete()
        {
            // Alpha 0 matches the hidden end state without running the fade.
            this._grim.ForEach(a => a.SetAlpha(0));
        }
    }
}
