/*
 * Swaps two sprite sets. ExitState calls HideToAlpha(0.2f) on every sprite in _toHide and
 * ShowFromAlpha(0.2f) on every sprite in _toShow, and both start together after a one-frame yield.
 * LoadComplete sets alpha 0 and 1 directly.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3OpenBox : TapQuestObject
    {
        /// <summary>
        /// To hide.
        /// </summary>
        [SerializeField]
        List<tk2dSprite> _toHide;
        /// <summary>
        /// To show.
        /// </summary>
        [SerializeField]
        List<tk2dSprite> _toShow;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _toHide.ForEach(a => a.HideToAlpha(0.2f));
            _toShow.ForEach(a => a.ShowFromAlpha(0.2f));
        }

        protected override void LoadComplete()
        {
            _toHide.ForEach(a => a.SetAlpha(0));
            _toShow.ForEach(a => a.SetAlpha(1));
        }
    }
}
