/*
 * When loaded active, starts a coroutine that calls BaseQuestManager.WorldSetPosition with 22, 2f
 * and true, waits two seconds, then shows the riddle.
 */
using System.Collections;

using UnityEngine;

namespace Com.Game
{
    public class GameLevel3TapDvd : TapQuestObject
    {
        protected override IEnumerator EnterState()
        {
            BaseQuestManager.WorldSetPosition(22, 2f, true);
            yield return new WaitForSeconds(2);
            ShowRiddle();
        }

        protected override void LoadActive()
        {
            StartCoroutine(EnterState());
        }
    }
}
