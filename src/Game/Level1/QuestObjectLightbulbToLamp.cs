/*
 * Lightbulb step: the riddle appears 0.5 s after entry. On exit, SetAlpha is called with final
 * value 1 for the lamp and 0 for the circuit, scrolling is re-enabled and the guide cleared.
 * LoadActive and LoadComplete set the matching states directly.
 */
namespace Com.Game.Level1
{
    using System.Collections;

    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Quest object 5 - Using lightbulb to broken swither
    /// </summary>
    public class QuestObjectLightbulbToLamp : UsePanelPartQuestObject
    {
        [SerializeField]
        private tk2dSprite _lampCircuit = null; 

        [SerializeField]
        private tk2dSprite _lamp = null; 

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0.5f);
            this.ShowRiddle();
        }

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>Ienumerator.</returns>
        protected override IEnumerator ExitState()
        {
            this._lamp.SetAlpha(0.2f, 1);
            this._lampCircuit.SetAlpha(0.2f, 0);
            yield return new WaitForSeconds(0);
            // Scrolling is unlocked only here; LoadActive, used while the step is still open,
            // keeps it locked at position 8.
            BaseQuestManager.SetScrollState(true);
            BaseQuestManager.ClearGiud();
        }

        /// <summary>
        /// Loads the active.
        /// </summary>
        protected override void LoadActive()
        {
            this._lampCircuit.SetAlpha(1);
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(8);
        }

        protected override void LoadComplete()
        {
            this._lamp.SetAlpha(1);
        }
    }
}
