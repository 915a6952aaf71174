/*
 * Removes the drugs cap sprite. ExitState calls HideToAlpha(0.2f) on it after a one-frame yield,
 * and LoadComplete sets its alpha to 0 at once.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3OpenDrugs : TapQuestObject
    {
        /// <summary>
        /// The drugs cap.
        /// </summary>
        [SerializeField]
        tk2dSprite _drugsCap;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _drugsCap.HideToAlpha(0.2f);
        }

        protected override void LoadComplete()
        {
            _drugsCap.SetAlpha(0);
        }
    }
}
