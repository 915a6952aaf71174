/*
 * Preview button for a completed level. It shows the shadow and the restart button and enables its
 * collider in the Complete state or at the end of its presentation. A tap replays the level as a
 * new game without a difficulty check. Its reward presentation grows the card and then the restart
 * button from zero.
 */
using System.Collections;
using Com.Scenes;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class LevelPreviewComplete : LevelPreviewStartButton
    {
        [SerializeField]
        private GameObject _restartBtn;
        [SerializeField]
        private tk2dSprite _shadow;
        [SerializeField]
        private tk2dSprite _titleBg;

        protected override void StartLevel()
        {
            StartNewGame(false);
        }

        protected override void RefreshState(GameLevelState levelState)
        {
            switch (levelState)
            {
                case GameLevelState.Complete:
                    _shadow.SetAlpha(0.72f);
                    _titleBg.SetAlpha(0);
                    _restartBtn.SetActive(true);
                    GetComponent<Collider>().enabled = true;
                    SetState(true);
                    break;
                default:
                    _shadow.SetAlpha(0);
                    _titleBg.SetAlpha(1);
                    _restartBtn.SetActive(false);
                    GetComponent<Collider>().enabled = false;
                    SetState(false);
                    break;
            }
        }

        /// <summary>
        /// This runs after RefreshState(Continue) has hidden the card and disabled its collider.
        /// The collider returns only at about 2.4 s (2 + 0.2 + 0.2), so the card can't be tapped
        /// mid-animation.
        /// </summary>
        protected override IEnumerator LevelPresentation()
        {
            transform.localScale = Vector3.zero;
            _restartBtn.transform.localScale = Vector3.zero;
            _restartBtn.SetActive(true);
            SetState(true);
            yield return new WaitForSeconds(2);

            _shadow.SetAlpha(0.2f, 0.72f);
            _titleBg.SetAlpha(0.2f, 0);

            yield return new WaitForSeconds(0.2f);
            LeanTween.scale(gameObject, Vector3.one, 0.2f);

            yield return new WaitForSeconds(0.2f);
            LeanTween.scale(_restartBtn, Vector3.one, 0.2f);
            GetComponent<Collider>().enabled = true;
        }

    }
}
