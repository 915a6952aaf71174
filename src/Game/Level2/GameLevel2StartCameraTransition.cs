/*
 * Level 2 intro: it records the start time, hides the object, pans from 0 to 37, and shows the
 * riddle after 3 s. After 7 s more it enables room scrolling and completes itself. LoadActive
 * replays the whole sequence.
 */
namespace Com.Game.Level2
{
    using System.Collections;
    using Com.Plugins.Quest;
    using UnityEngine;

    public class GameLevel2StartCameraTransition : AbstractQuestObject
    {
        protected override IEnumerator EnterState()
        {
            BaseQuestManager.Instance.CurrentLevelStartedTime = System.DateTime.Now;
            this.SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(0);
            BaseQuestManager.WorldSetPosition(37, 3, false);
            yield return new WaitForSeconds(3);
            this.ShowRiddle();
            yield return new WaitForSeconds(7);
            // Scrolling is only enabled here, after the full 10 s intro has run.
            RoomScrollableArea.IsActive = true;
            this.State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            this.StartCoroutine(this.EnterState());
        }
    }
}
