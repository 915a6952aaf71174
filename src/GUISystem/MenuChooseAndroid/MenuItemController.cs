/*
 * Runs one level tile in the level-choice menu and drives a MenuItemView from the tile's
 * GameLevelData. Taps go through _actionMapping by level state: Locked checks dependencies and
 * then offers a price or unlocks for free, Start opens the difficulty popup and then the comics,
 * and Continue loads the level with ads. Buying spends premium currency if there is enough;
 * otherwise it starts an in-app purchase and unlocks on success. The static counter _adShowedCnt
 * is shared by all tiles and decides when the ad popup appears.
 */
using Com.Comics;
using Com.Game.Serialization;
using Com.Services.InApp;
using Com.Services.Advertisment;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Com.GUISystem.MenuChooseAndroid
{
    public class MenuItemController : UIController<MenuItemView>
    {
        [SerializeField]
        private GameLevelId _levelID;
        [Tooltip("Dependency order is IMPORTANT!"), SerializeField]
        private List<MenuItemController> _dependencies;

        private bool _isDifficultyChoosen;
        private GameLevelsDifficulty _difficulty;
        private Dictionary<GameLevelState, Action> _actionMapping = new Dictionary<GameLevelState, Action>();
        /// <summary>
        /// Length of the ad cycle; LoadGameLevel resets the counter when it reaches this value.
        /// </summary>
        private int _targetAdShowedCnt = 5;
        /// <summary>
        /// Static, so every menu item advances the same counter and the cycle runs across tiles.
        /// </summary>
        private static int _adShowedCnt = 0;

        public GameLevelData Data { get; private set; }

        protected override void OnCreate()
        {
            base.OnCreate();

            _actionMapping.Add(GameLevelState.Locked, PurchaseOffer);
            _actionMapping.Add(GameLevelState.Start, StartGame);
            _actionMapping.Add(GameLevelState.Continue, ContinueGame);

            // Data has to exist before OnEnable subscribes to Data.OnChanged, and Awake (OnCreate)
            // runs before it.
            Data = GameLevelDictionary.GetGameLevelData(_levelID);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // WFF levels are marked complete whenever the tile starts.
            if (IsWFF())
            {
				Data.IsComplete = true;
            }
            
            UpdateView();
            OnPremiumCurrencyChanged();
        }

        private void OnEnable()
        {
            View.OnBtnClickEvent += OnBtnClickHandler;
            View.OnBtnBuyEvent += OnBtnBuyClickHandler;
            View.OnBtnRestartClickEvent += RestartGame;
            PremiumCurrencyController.OnCurrencyCountChange += OnPremiumCurrencyChanged;
            // Paired with OnDisable, so a re-enabled item follows data changes again.
            Data.OnChanged += UpdateView;
        }

        private void OnDisable()
        {
            View.OnBtnClickEvent -= OnBtnClickHandler;
            View.OnBtnBuyEvent -= OnBtnBuyClickHandler;
            View.OnBtnRestartClickEvent -= RestartGame;
            PremiumCurrencyController.OnCurrencyCountChange -= OnPremiumCurrencyChanged;
            Data.OnChanged -= UpdateView;
        }

        private void UpdateView()
        {
            // Promotes a free level by itself: if it is not WFF, all dependencies are unlocked and
            // complete, the price is 0 and the level is still Locked, the tile switches to Start
            // without a tap.
            if (!IsWFF() && !HasLockedOrIncompleteDependency() && Data.PriceToUnlock == 0 && Data.LevelState == GameLevelState.Locked)
            {
                Data.LevelState = GameLevelState.Start;
            }

			View.SetState(Data.LevelState);
        }

		public void Indicate()
		{
			View.ShowLockedAnimation();
		}

        private void OpenRoom()
        {
            View.ShowOfferButton(false);
            GameLevelDictionary.UnlockGameLevel(Data.LevelId);
            if(IsWFF()) Data.IsComplete = true;
            // Subtracts the price by adding its negative; this runs after both a direct buy and a
            // successful in-app purchase.
            SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(-Data.PriceToUnlock);
        }

        private void OnBtnClickHandler()
        {
            Action action;
            // Any state with no mapping does nothing on a tap.
            if (_actionMapping.TryGetValue(Data.LevelState, out action) && action != null)
            {
                action();
            }
        }

        private void OnBtnBuyClickHandler()
        {
            if (Data.LevelState != GameLevelState.Locked)
            {
                return;
            }

            // For example, a count of 120 and a price of 100 unlocks the level and leaves 20.
            if (SingletonMonoBehaviour<PremiumCurrencyController>.Instance.CurrencyCount >= Data.PriceToUnlock)
            {
				OpenRoom();
            }
            else
            {
                // These subscriptions last one purchase: each handler removes both, so whichever
                // result arrives ends the listening.
                InAppController.OnPurchaseCanceledOrFailed += OnPurchaseCanceledOrFailedHandler;
                InAppController.OnPurchaseSuccesses += OnPurchaseSuccessHandler;

				InAppController.PurchaseProduct(ProductType.ScrewPack2);
            }
        }

        private void OnPremiumCurrencyChanged()
        {
            if (Data.LevelState != GameLevelState.Locked)
            {
                return;
            }

            if (HasLockedOrIncompleteDependency())
            {
                return;
            }

            // An affordable price is shown with auto-disabling off, so the button stays up;
            // otherwise the button is hidden and auto-disabling is turned on.
            if (SingletonMonoBehaviour<PremiumCurrencyController>.Instance.CurrencyCount >= Data.PriceToUnlock)
            {
                View.ShowOfferButton(Data, false);
            }
            else
            {
                View.HideOfferButton(true);
            }
        }

        private void OnPurchaseCanceledOrFailedHandler()
        {
            InAppController.OnPurchaseCanceledOrFailed -= OnPurchaseCanceledOrFailedHandler;
            InAppController.OnPurchaseSuccesses -= OnPurchaseSuccessHandler;
        }

        private void OnPurchaseSuccessHandler(ProductType product)
        {
            InAppController.OnPurchaseCanceledOrFailed -= OnPurchaseCanceledOrFailedHandler;
            InAppController.OnPurchaseSuccesses -= OnPurchaseSuccessHandler;

			OpenRoom();
        }

        private void StartGame()
        {
            if (IsWFF()) // WFF
            {
                // The first time, the comics scene plays StartWffComics and then loads Data.Level;
                // once the level's start comics is marked shown, the level loads directly.
                if (!ComicsDictionary.GetComicsDataByType(Data.StartLevelComics.Comics).IsShowed)
                {
                    ComicsSceneManager.Comics = ComicsType.StartWffComics;
                    ComicsSceneManager.LevelToLoadOnComicsEnd = Data.Level;
                    SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Comics, true, false);
                }
                else
                {
                    LoadGameLevel();
                }
            }
            else
            {
				// Non-WFF levels go through the difficulty popup with the check flag off;
				// RestartGame passes true.
				StartGame(false);
            }
        }

        private void PurchaseOffer()
        {
            foreach (var dependency in _dependencies)
            {
                if (dependency.Data.LevelState == GameLevelState.Locked || !dependency.Data.IsComplete)
                {
					dependency.Indicate();
                    return;
                }
            }

            if (Data.PriceToUnlock != 0)
            {
                View.ShowOfferButton(Data);
            }
            else
            {
                GameLevelDictionary.UnlockGameLevel(Data.LevelId);
            }
        }

        private void RestartGame()
        {
            StartGame(true);
        }

        private void ContinueGame()
        {
            LoadGameLevel();
        }

        private void LoadGameLevel()
        {
            // If ads are off, the nonskippable ad is unavailable or no ad may be shown, the level
            // loads at once and the counter does not move.
            if (SingletonMonoBehaviour<AdvertismentController>.Instance.IsAdActive == false
                || SingletonMonoBehaviour<AdvertismentController>.Instance.IsAvailable(AdType.Nonskipable) == false
                || SingletonMonoBehaviour<AdvertismentController>.Instance.CanShowAd == false)
            {
                SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(Data.Level, true, false);
                return;
            }

            // Trace: at count 0 the ad popup opens and its close callback loads the level; at
            // counts 1 to 4 the level loads with the third argument true; after the fifth load the
            // count returns to 0, so the popup comes on loads 1, 6, 11 and so on.
            if (_adShowedCnt == 0)
            {
                CommonPopupsManager.ShowPopup(PopupId.CommonPopupShowAds, 0f);
                // Reads ActivePopupWindow right after ShowPopup, so the popup has to be set up by
                // the time that call returns.
                CommonPopupsManager.ActivePopupWindow.GetComponent<Popups.WatchAD.WatchADpopup>().SetOnCloseADCallback(()=> SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(Data.Level, true, false));
            }
            else
            {
                SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(Data.Level, true, true);
            }

            _adShowedCnt++;
            if (_adShowedCnt == _targetAdShowedCnt)
            {
                _adShowedCnt = 0;
            }
        }

        private void StartGame(bool isCheckDifficulty)
        {
            ChooseDifficultyPopupManager.IsCheckDifficulty = isCheckDifficulty;
            ChooseDifficultyPopupManager.CurrentDifficulty = GameLevelsSavesConfig.GetLevelSavesConfig(Data.LevelId).CurrentDifficulty;
            // Both subscriptions are removed together in PopupClosed.
            ChooseDifficultyPopupManager.OnChooseDifficulty += ChooseDifficulty;
            CommonPopupsManager.OnHide += PopupClosed;
            CommonPopupsManager.ShowPopup(PopupId.CommonChooseDifficulty, 0f);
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

            // Only a chosen difficulty is saved and leads on to the comics; closing without a
            // choice stays in the menu.
            if (_isDifficultyChoosen)
            {
                GameLevelsSavesConfig.SetLevelDifficulty(Data.LevelId, _difficulty);
                LoadComics();
            }
        }

        protected void LoadComics()
        {
            // The comics scene plays the level's start comics and loads Data.Level when it ends.
            Data.ChangeDifficulty();
            ComicsSceneManager.Comics = Data.StartLevelComics.Comics;
            ComicsSceneManager.LevelToLoadOnComicsEnd = Data.Level;
            SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Comics, true, false);
        }

        private bool IsWFF()
        {
            return Data.LevelId == GameLevelId.GameWFF1 || Data.LevelId == GameLevelId.GameWFF2 || Data.LevelId == GameLevelId.GameWFF3;
        }

        /// <summary>
        /// Same test PurchaseOffer uses, but without indicating the blocking dependency.
        /// </summary>
        private bool HasLockedOrIncompleteDependency()
        {
            foreach (var dependency in _dependencies)
            {
                if (dependency.Data.LevelState == GameLevelState.Locked || !dependency.Data.IsComplete)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
