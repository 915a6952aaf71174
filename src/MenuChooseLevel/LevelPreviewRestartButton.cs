/*
 * Restart button on a level preview, active only while the level is in Continue state. Starting
 * from it opens the difficulty popup with the difficulty check on.
 */
using System.Collections;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class LevelPreviewRestartButton : LevelPreviewStartButton
    {
        protected override void StartLevel()
        {
            StartNewGame(_levelPreview.LevelData.LevelState == GameLevelState.Continue);
        }

        protected override void RefreshState(GameLevelState levelState)
        {
            switch (levelState)
            {
                case GameLevelState.Continue:
                    SetState(true);
                    GetComponent<Collider>().enabled = true;
                    break;
                default:
                    SetState(false);
                    GetComponent<Collider>().enabled = false;
                    break;
            }
        }

        protected override IEnumerator LevelPresentation()
        {
            yield return new WaitForSeconds(1.5f);
            // After the 0.5 s shrink, RefreshState(Complete) takes the default branch, which
            // disables the renderers and the collider.
            LeanTween.scale(gameObject, Vector3.zero, 0.5f).setOnComplete(() => {
                RefreshState(GameLevelState.Complete);
            });
        }
    }
}
