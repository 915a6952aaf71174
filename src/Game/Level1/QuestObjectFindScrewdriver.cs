/*
 * Intro for this pick-up: it hides the scene object, moves the world to 32, and after 2.5 s shows
 * the smoke and the riddle. It then restores the object and moves the world to 10. LoadActive
 * builds the resting layout directly at position 8 with the smoke on.
 */
namespace Com.Game.Level1
{
    using System.Collections;
    using Com.Plugins.Quest;
    using UnityEngine;

    /// <summary>
    /// Quest object 53 - Open locker using screw driver
    /// </summary>
    public class QuestObjectFindScrewdriver : PickUpObject
    {
        [SerializeField]
        private GameObject _smoke = null;

        /// <summary>
        /// Enters the state.
        /// </summary>
        /// <returns>The state.</returns>
        protected override IEnumerator EnterState()
        {
            this.SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(32, 2, false);
            yield return new WaitForSeconds(2.5f);
            this._smoke.SetActive(true);
            this.ShowRiddle();
            // The object stays hidden for 3 s after the riddle appears, and only then is it shown
            // again and the world moved.
            yield return new WaitForSeconds(3f);
            this.SetStateSceneObject(true);
            BaseQuestManager.WorldSetPosition(10, 2, false);
        }

        protected override void LoadActive()
        {
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(8);
            this._smoke.SetActive(true);
        }
    }
}
