/*
 * Represents one level card in the chooser. Awake fetches the level's data by id. LoadState
 * broadcasts the current state to the card's buttons through OnPreviewChangeState at Start, after
 * ResetGameLevel, after UnlockLevel and after any successful purchase. When the data asks for a
 * reward presentation, static events move the scroll to this card and lock it for five seconds. A
 * hand hint is shown only while a PlayerPrefs flag is unset.
 */
using Com.Game.Data;
using Com.Services.InApp;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.MenuChooseLevel
{
    public class MenuChooseLevelPreview : MonoBehaviour
    {
        private const string HandPrefs = "HAND_PREFS";
        public GameLevelData LevelData;
        [SerializeField]
        private GameLevelId _levelId;
        [SerializeField]
        public int LevelPosId;
        [SerializeField]
        private SoftClosingScroll _scroll;

        [SerializeField]
        private tk2dSprite _hand;
        [SerializeField]
        private Transform _handWp;

        private bool _isHandShowed;

        #region Events

        public static event Action<int> OnRewardPresentation;
        public static event Action<bool> OnRewardPresentationChanceState;
        public event Action<GameLevelState, bool> OnPreviewChangeState;

        #endregion Events

        #region MonoBehaviour

        private void OnEnable()
        {
            InAppController.OnPurchaseSuccesses += RefreshPreview;
        }
        private void OnDisable()
        {
            InAppController.OnPurchaseSuccesses -= RefreshPreview;
        }

        private void Awake()
        {
            LevelData = GameLevelDictionary.GetGameLevelData(_levelId);
        }

        private void Start()
        {
            LoadState();
        }

        #endregion MonoBehaviour

        #region Private methods

        /// <summary>
        /// Reading this property has a side effect: the first read writes 1 to the flag. Only the
        /// first LoadState to get here returns true, and later calls on any card return false.
        /// </summary>
        private bool IsHandShow
        {
            get {
                if (PlayerPrefs.GetInt(HandPrefs, 0) == 0)
                {
                    PlayerPrefs.SetInt(HandPrefs, 1);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private void LoadState()
        {
            // Buttons subscribe in their OnEnable. For objects active at scene load, Unity runs
            // OnEnable before any Start, so the first broadcast reaches them.
            if (OnPreviewChangeState != null)
            {
                OnPreviewChangeState(LevelData.LevelState, LevelData.IsRewardPresentation);
            }

            if (LevelData.IsRewardPresentation)
            {
                StartCoroutine(StartRewardPresentation());
            }

            if (IsHandShow)
            {
                ShowHand();
            }
        }

        public void ShowHand(float time = 0)
        {
            // The guard keeps repeated calls from stacking ping-pong tweens. A time of 0 leaves
            // the hand shown with no scheduled hide.
            if (_isHandShowed) return;

            _isHandShowed = true;
            LeanTween.moveLocal(_hand.gameObject, _handWp.localPosition, 0.5f).setLoopPingPong();
            _hand.SetAlpha(0.2f, 1);
            if (time > 0)
            {
                Invoke("HideHand", time);
            }
        }

        private void HideHand()
        {
            _isHandShowed = false;
            // Cancels the looping move so the hand stops before it fades.
            LeanTween.cancel(_hand.gameObject);
            _hand.SetAlpha(0.2f, 0);
        }

        private IEnumerator StartRewardPresentation()
        {
            if (OnRewardPresentation != null)
            {
                OnRewardPresentation(LevelPosId);
            }
            if (OnRewardPresentationChanceState != null)
            {
                OnRewardPresentationChanceState(true);
            }

            // The scroll and camera stay disabled for these 5 s. The flag is then cleared, so a
            // later LoadState won't replay the presentation.
            yield return new WaitForSeconds(5);
            LevelData.IsRewardPresentation = false;

            if (OnRewardPresentationChanceState != null)
            {
                OnRewardPresentationChanceState(false);
            }
        }

        #endregion Private methods

        #region Public methods

        public void ResetGameLevel()
        {
            LevelData.ChangeDifficulty();
            LoadState();
        }

        public void UnlockLevel()
        {
            // With too little premium currency nothing happens: no charge and no state change.
            if (PremiumCurrencyController.Instance.CurrencyCount < LevelData.PriceToUnlock)
            {
                return;
            }
            PremiumCurrencyController.Instance.AddCurrency(-LevelData.PriceToUnlock);
            LevelData.LevelState = GameLevelState.Start;
            LoadState();
        }

        #endregion Public methods

        /// <summary>
        /// Any successful purchase reloads the state, whatever product was bought.
        /// </summary>
        private void RefreshPreview(ProductType productType)
        {
            LoadState();
        }
    }
}
