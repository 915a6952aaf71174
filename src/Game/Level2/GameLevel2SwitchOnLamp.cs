/*
 * Lamp switch in the aquarium: one frame after exit, it sets the aquarium add-object to condition
 * 1 and swaps the off object for the on object. It then fades out the listed sprites, lerps the
 * water toward _waterColor and fades in the waterline.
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
    /// Game level 2 switch on lamp.
    /// </summary>
    public class GameLevel2SwitchOnLamp : TapQuestObject
    {
        [SerializeField]
        private GameObject _offGO = null;
        [SerializeField]
        private GameObject _onGO = null;
        [SerializeField]
        private tk2dSprite _water = null;
        [SerializeField]
        private Color _waterColor;
        [SerializeField]
        private tk2dSprite _waterline = null;
        [SerializeField]
        private AbstractAddObject _aquaruim = null;
        [SerializeField]
        private List<tk2dSprite> _sprites = new List<tk2dSprite>();

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            this._aquaruim.SetCondition(1);
            // The off object is deactivated and the on object activated in the same frame, so no
            // frame shows both or neither.
            this._offGO.SetActive(false);
            this._onGO.SetActive(true);
            this._sprites.ForEach(a => a.HideToAlpha(0.2f));
            // _waterColor is set in the inspector; LerpColor moves the water sprite toward it.
            this._water.LerpColor(0.2f, this._waterColor);
            this._waterline.ShowFromAlpha(0.2f);
        }
    }
}
