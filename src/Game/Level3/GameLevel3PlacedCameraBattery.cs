/*
 * Swaps the low battery sprite for the full one. ExitState hides the low sprite, waits 0.2 seconds
 * and then shows the full one, so the two fades run one after the other rather than together.
 * LoadComplete sets both alphas directly.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedCameraBattery : UsePanelPartQuestObject
    {
        /// <summary>
        /// The low battery.
        /// </summary>
        [SerializeField]
        tk2dSprite _lowBattery;
        /// <summary>
        /// The full battery.
        /// </summary>
        [SerializeField]
        tk2dSprite _fullBattery;

        protected override IEnumerator ExitState()
        {
            _lowBattery.HideToAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _fullBattery.ShowFromAlpha(0.2f);
        }

        protected override void LoadComplete()
        {
            _lowBattery.SetAlpha(0);
            _fullBattery.SetAlpha(1);
        }
    }
}
