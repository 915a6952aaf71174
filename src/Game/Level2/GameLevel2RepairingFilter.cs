/*
 * Filter repair step: entry and LoadActive turn the smoke on. Exit turns it off, lerps the water
 * sprite toward _waterColor, sets the aquarium add-object to condition 2 and enables the bubble
 * particles. LoadComplete restores only the particle emission.
 */
using Com.Plugins.Sound;
namespace Com.Game.Level2
{
    using System.Collections;

    using Com.Game.Quest;

    using UnityEngine;

    /// <summary>
    /// Quest 17 - Repairing aquarium filter.
    /// </summary>
    public class GameLevel2RepairingFilter : UsePanelPartQuestObject
    {
        /// <summary>
        /// The smoke.
        /// </summary>
        [SerializeField]
        private GameObject _smoke = null;
        [SerializeField]
        private tk2dSprite _water = null;
        /// <summary>
        /// Target colour set in the inspector; ExitState lerps the water sprite toward it.
        /// </summary>
        [SerializeField]
        private Color _waterColor;
        [SerializeField]
        private AbstractAddObject _aquaruim = null;
        [SerializeField]
        private ParticleSystem _bublesParticles = null;

        /// <summary>
        /// Enters the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0);
            this._smoke.SetActive(true);
        }

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator ExitState()
        {
            // Defers the exit changes by one frame.
            yield return new WaitForSeconds(0);
            this._smoke.SetActive(false);
            this._water.LerpColor(0.2f, this._waterColor);
            this._aquaruim.SetCondition(2);
            // enableEmission is the legacy ParticleSystem switch for emitting particles.
            this._bublesParticles.enableEmission = true;
        }

        /// <summary>
        /// Loads the active.
        /// </summary>
        protected override void LoadActive()
        {
            this._smoke.SetActive(true);
        }

        protected override void LoadComplete()
        {
            this._bublesParticles.enableEmission = true;
        }
    }
}
