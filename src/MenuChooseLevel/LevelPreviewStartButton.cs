/*
 * Play button on a level preview that starts a level fresh or continues it. RefreshState caches
 * the state and runs a looping pulse. StartLevel loads directly for Continue, or opens the
 * difficulty popup for Start. StartNewGame subscribes to the popup's choice and hide events.
 * PopupClosed unsubscribes both, saves the chosen difficulty, resets the preview and loads the
 * comics scene with this button's level queued to load afterwards.
 */
using System.Collections;
using Com.Comics;
using Com.Scenes;
using UnityEngine;
using Com.Game.Serialization;

namespace Com.MenuChooseLevel
{
    public class LevelPreviewStartButton : LevelPreviewBaseButton
    {

        [SerializeField]
        private tk2dSprite _redPlay;
        [SerializeField]
        private tk2dSprite _bluePlay;

        private bool _isDifficultyChoosen;
        GameLevelsDifficulty _difficulty;
        /// <summary>
        /// Only Start or Continue is ever stored here, and StartLevel ignores any other value.
        /// </summary>
        GameLevelState _cachedLevelState;

        protected override void StartLevel()
        {
            switch (_cachedLevelState)
            {
                case GameLevelState.Start:
                    StartNewGame(false);
                break;
                case GameLevelState.Continue:
                    ContinueGame();
                break;
            }
        }

        protected void StartNewGame(bool isCheckDifficulty)
        {
            // The popup settings are static, so they must be set before ShowPopup opens the popup.
            ChooseDifficultyPopupManager.IsCheckDifficulty = isCheckDifficulty;
            ChooseDifficultyPopupManager.CurrentDifficulty = GameLevelsSavesConfig.GetLevelSavesConfig(_levelPreview.LevelData.LevelId).CurrentDifficulty;
            ChooseDifficultyPopupManager.OnChooseDifficulty += ChooseDifficulty;
            CommonPopupsManager.OnHide += PopupClosed;
            // Both handlers are removed together in PopupClosed when the popup hides.
            CommonPopupsManager.ShowPopup(PopupId.CommonChooseDifficulty, 0);
        }

        protected void ContinueGame()
        {
            StartLoadLevel();
        }

        private void ChooseDifficulty(GameLevelsDifficulty difficulty)
        {
            _isDifficultyChoosen = true;
            _difficulty = difficulty;
        }

        private void PopupClosed()
        {
            CommonPopupsManager.OnHide -= PopupClosed;
            ChooseDifficultyPopupManager.OnChooseDifficulty -= ChooseDifficulty;

            // If no difficulty has been chosen, closing the popup only unsubscribes.
            if (_isDifficultyChoosen)
            {
                GameLevelsSavesConfig.SetLevelDifficulty(_levelPreview.LevelData.LevelId, _difficulty);
                LoadComics();
            }
        }

        protected void LoadComics()
        {
            // ResetGameLevel changes the level's difficulty data and rebroadcasts the preview
            // state before the scene change.
            _levelPreview.ResetGameLevel();

            ComicsSceneManager.Comics = _levelPreview.LevelData.StartLevelComics.Comics;
            ComicsSceneManager.LevelToLoadOnComicsEnd = _levelId;
            LevelChanger.Instance.StartLoadLevel(LevelId.Comics, true);
        }

        protected override void RefreshState(GameLevelState levelState)
        {
            switch (levelState)
            {
                case GameLevelState.Start:
                case GameLevelState.Continue:
                    _cachedLevelState = levelState;
                    // Stopping first keeps a single pulse loop running. The string form is needed
                    // because StopCoroutine by name stops only coroutines that were started by
                    // name.
                    StopCoroutine("ButtonPlayAnimation");
                    StartCoroutine("ButtonPlayAnimation");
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
            // Stops the pulse loop and tween first so the shrink is not overridden.
            StopCoroutine("ButtonPlayAnimation");
            LeanTween.cancel(gameObject);
            LeanTween.scale(gameObject, Vector3.zero, 0.2f).setOnComplete(() =>{
                SetState(false);
            });
        }

        #region Button animation

        private IEnumerator ButtonPlayAnimation()
        {
            // One cycle lasts 3 seconds of flashing plus 3 seconds of rest, then restarts; a
            // refresh restarts the one loop.
            LeanTween.scale(gameObject, new Vector3(1.05f, 1.05f, transform.localScale.z), 1.5f);

            _bluePlay.SetAlpha(0.67f, 1);
            yield return new WaitForSeconds(1);

            _redPlay.SetAlpha(0.67f, 1);
            yield return new WaitForSeconds(0.6f);

            _bluePlay.SetAlpha(0);
            yield return new WaitForSeconds(0.4f);

            _redPlay.SetAlpha(0.67f, 0);

            LeanTween.scale(gameObject, Vector3.one, 1.5f);

            // The waits add up to 1 + 0.6 + 0.4 + 3 = 5 s per cycle, and the 1.5 s scale-back
            // tween runs inside the final wait.
            yield return new WaitForSeconds(3);
            StartCoroutine("ButtonPlayAnimation");
        }

        #endregion Button animation

    }
}
