/*
 * Drives the level preview button in its locked and unlocked looks. RefreshState picks the look
 * from the level's completion and reward-presentation flags; when unlocked it plays a start voice
 * and repeats a hand hint. StartLevel runs only for a completed level, and it routes through the
 * start comics until that comics has been shown. LevelPresentation plays the timed unlock
 * sequence, and ButtonUnactive answers taps on the button while it is inactive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Com.Game;
using Com.Comics;
using SmartLocalization;

namespace Com.MenuChooseLevel
{
    public class LevelPreviewWFFButton : LevelPreviewBaseButton
    {
        [SerializeField]
        private tk2dSprite _shadow;
        [SerializeField]
        private tk2dSprite _titleBg;
        [SerializeField]
        private GameObject _locker;
        [SerializeField]
        private List<GameObject> _lockerParts = new List<GameObject>();
        [SerializeField]
        private List<tk2dSprite> _lockerSprites = new List<tk2dSprite>(); 
		[SerializeField]
		private tk2dSprite _hand;

		[SerializeField] private Transform _handWp;
		
        private Animation _playBtnAnimation;

        /// <summary>
        /// Static, so the count is shared by all instances, and every Awake resets it to zero.
        /// </summary>
        private static int _countTap = 0;

        #region Unity methods

        protected override void Awake()
        {
			base.Awake();			
            _countTap = 0;

            _playBtnAnimation = GetComponent<Animation>();
        }

        #endregion

        #region Overrides

        protected override void StartLevel()
        {
            // Nothing happens for an incomplete level. The comics scene is given this level to
            // load when the comics ends.
            if (_levelPreview.LevelData.IsComplete)
            {
                if (!ComicsDictionary.GetComicsDataByType(ComicsType.StartWffComics).IsShowed)
                {

                    ComicsSceneManager.Comics = ComicsType.StartWffComics;
                    ComicsSceneManager.LevelToLoadOnComicsEnd = _levelId;
                    SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Comics, true, false);
                }
                else
                {
                    StartLoadLevel();
                }
            }
        }

        protected override void ButtonUnactive()
        {
            SoundItemManager.StopSound(SoundItemManager.SoundStopType.tag, "dedus");
            // The post-increment makes the first tap after a reset play CompleteQuest2 and every
            // later tap play CompleteQuest1. Stopping the "dedus" tag first keeps voices on that
            // tag from overlapping.
            SoundItemManager.PlaySound(_countTap++ == 0 ? "MenuChoose.CompleteQuest2" : "MenuChoose.CompleteQuest1", "dedus", null);
            _levelPreview.ShowHand(2f);
        }

        protected override void RefreshState(GameLevelState levelState)
        {
            // A completed level still shows the locked look while IsRewardPresentation is set,
            // which leaves the unlock to LevelPresentation.
            if (_levelPreview.LevelData.IsComplete && !_levelPreview.LevelData.IsRewardPresentation)
            {
                _shadow.SetAlpha(0f);
                _titleBg.SetAlpha(1f);
                _locker.SetActive(false);

                SetState(true);

                SoundItemManager.StopSound(SoundItemManager.SoundStopType.tag, "dedus");
                SoundItemManager.PlaySound(new List<string>() { "GameLevelWFFCommon.LevelStart1", "GameLevelWFFCommon.LevelStart2" }.GetRandomItem(), "dedus", null);

				// Repeats every 5 seconds from 1 second on; a refresh restarts the one schedule.
				CancelInvoke("HandAnim");
				InvokeRepeating("HandAnim", 1f, 5f);
            }
            else
            {
                _shadow.SetAlpha(0.72f);
                _titleBg.SetAlpha(0f);
                _locker.SetActive(true);

                SetState(false);
            }
        }

		private void HandAnim()
		{
			_hand.SetAlpha(0.2f, 1f);
			// Ping-pong with a count of 2 carries the hand to _handWp and back, and the hand is
			// faded out only when the loops end.
			LeanTween.moveLocal(_hand.gameObject, _handWp.localPosition, 0.5f).setLoopPingPong(2).setOnComplete(() => {
				_hand.SetAlpha(0.2f, 0f);
			});	
		}        

        protected override IEnumerator LevelPresentation()
        {
            // From the start: the sound comes at 3.5 s, the locker fades at 4.0 s, the shadow and
            // title change at 4.2 s, the button pops at 4.4 s and the hand starts at 4.6 s.
            yield return new WaitForSeconds(3.5f);

            SoundItemManager.PlaySound("Com.MenuChoose.WFFUnlocked", "dedus", null);

            _lockerParts.ForEach(a =>
            {
                // Tilts each locker part to z = 15 over 0.3 s, keeping its current x and y angles.
                LeanTween.rotateLocal(a, new Vector3(a.transform.eulerAngles.x, a.transform.eulerAngles.y, 15f), 0.3f);
            });
            yield return new WaitForSeconds(0.5f);
            _lockerSprites.ForEach(a =>
            {
                a.SetAlpha(0.2f, 0f);
            });

			yield return new WaitForSeconds(0.2f);
			
            _shadow.SetAlpha(0.2f, 0f);
            _titleBg.SetAlpha(0.2f, 1f);

			yield return new WaitForSeconds(0.2f);

            // The button scale is set to zero first, so the tween grows it from nothing to full
            // size over 0.2 s.
            transform.localScale = Vector3.zero;
            SetState(true);
            LeanTween.scale(gameObject, Vector3.one, 0.2f);

			yield return new WaitForSeconds(0.2f);

			_hand.SetAlpha(0.2f, 1f);
			// With no count, the ping-pong repeats without end, unlike the two-loop hint in
			// HandAnim.
			LeanTween.moveLocal(_hand.gameObject, _handWp.localPosition, 0.5f).setLoopPingPong();			
        }

        #endregion
    }
}
