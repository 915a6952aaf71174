/*
 * Timed step with no player input: EnterState waits 4 s and marks itself Complete, LoadActive
 * marks it Complete at once, and ExitState shows the help button.
 */
namespace Com.Game.Level1
{
    using System.Collections;

    using Com.Plugins.Quest;

    using UnityEngine;

    /// <summary>
    /// Quest object 35 - Use call to phone
    /// </summary>
    public class QuestObjectShowCallToPhone : AbstractQuestObject
    {
        [SerializeField]
        private GameLevelHelpButton _helpButton = null;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(4);
            this.State = QuestObjectState.Complete;
        }

        /// <summary>
        /// Exits the state.
        /// </summary>
        /// <returns>Ienumerator.</returns>
        protected override IEnumerator ExitState()
        {
            // Defers showing the button to a later frame after the state is left.
            yield return new WaitForSeconds(0);
            this._helpButton.Show();
        }

        protected override void LoadActive()
        {
            this.State = QuestObjectState.Complete;
        }
    }
}
