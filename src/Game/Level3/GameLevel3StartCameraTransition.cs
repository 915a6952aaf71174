/*
 * Runs the level intro once. It records the start time on BaseQuestManager, calls
 * WorldSetPosition(0) and then WorldSetPosition(47, 3f, false), and shows the riddle after three
 * seconds. Ten seconds after that it enables room scrolling and marks itself Complete.
 */
using System;
using System.Collections;

using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3StartCameraTransition : AbstractQuestObject
    {
        /// <summary>
        /// Is transitioning started?
        /// </summary>
        bool _isStarted;

        protected override IEnumerator EnterState()
        {
            // _isStarted stops a second call from starting the intro again; a later call does
            // nothing.
            if (!_isStarted)
            {
                BaseQuestManager.Instance.CurrentLevelStartedTime = DateTime.Now;
                _isStarted = true;
                BaseQuestManager.WorldSetPosition(0);
                BaseQuestManager.WorldSetPosition(47, 3f, false);
                yield return new WaitForSeconds(3);
                ShowRiddle();
                // Scrolling stays disabled for ten seconds after the riddle is shown.
                yield return new WaitForSeconds(10);
                RoomScrollableArea.IsActive = true;
                State = QuestObjectState.Complete;
            }
        }

        protected override void LoadActive()
        {
            StartCoroutine(EnterState());
        }
    }
}
