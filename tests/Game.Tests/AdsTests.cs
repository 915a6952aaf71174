/*
 * Tests of when the game shows ads, driven through the World host. Each test loads a scene with
 * Start, feeds tap, wait, drag, swipe and press commands through Run, and checks which ad types
 * Ads.OnShowed reported into _shown. The ad cooldown counts real time, so MinutePassed rewinds the
 * controller's last-shown time by 61 seconds instead of waiting. MenuItemController keeps its
 * continue counter in a private static field, so the constructor and Dispose both zero it by
 * reflection; Dispose also clears recorded purchases and restores the volume before the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Com;
using Com.Game;
using Com.GUISystem.MenuChooseAndroid;
using Com.Popups.Tips;
using Com.Services.Advertisment;
using Com.Services.Advertisment.Additional;
using Com.Services.InApp;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : World, IDisposable
    {
        /// <summary>
        /// Ad types in the order shown; tests clear it right before the step they check, so banners
        /// from earlier steps do not count.
        /// </summary>
        private readonly List<AdType> _shown = new List<AdType>();

        private static AdvertismentController Ads => AdvertismentController.Instance;

        private static readonly FieldInfo AdShowedCnt = typeof(MenuItemController).GetField("_adShowedCnt", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>The continue counter is static: every test starts it at its first count.</summary>
        public AdsTests()
        {
            AdShowedCnt.SetValue(null, 0);
        }

        /// <summary>The cooldown counts real time: a minute has passed since the last ad.</summary>
        private static void MinutePassed() => Build.Set(Ads, "_lastShowedAdTime", DateTime.Now.AddSeconds(-61));

        /// <summary>
        /// The recorder is attached only after the scene has loaded.
        /// </summary>
        private void Start(string scene)
        {
            Load(scene);
            Ads.OnShowed += _shown.Add;
        }

        /// <summary>The repair level's comics, the level itself and back: the level is in progress.</summary>
        private void ContinueableLevel()
        {
            Start("MenuChooseLevelAndroid");
            Run("tap Level_GameWFF1");
            Run("wait 2");
            Run("tap StartWffComicsPage0");
            Run("tap StartWffComicsPage1");
            Run("wait 3");
            Run("tap BackButton");
            Run("wait 3");
        }

        /// <summary>
        /// Plays level 1 far enough to complete at least ten quest steps but fewer than twenty, as
        /// the quest-step test asserts.
        /// </summary>
        private static readonly string[] Level1Steps =
        {
            "wait 10", "tap Flashlight", "wait 2", "tap Switch", "wait 5", "tap SwitchBox", "wait 5", "tap NewBulb", "wait 3",
            "tap InventoryButton", "wait 1", "drag Level1Lamp(Clone) LampSocket", "wait 2", "swipe 100 540 1800 540", "swipe 100 540 1800 540",
            "wait 3", "tap Switch", "wait 2", "tap Flashlight", "wait 2",
        };

        private static bool PopupOpen => CommonPopupsManager.ActivePopupWindow != null;

        [Fact]
        public void J22_EveryFifthContinueOpensTheWatchAdPopupAndTheLevelLoadsWhenItCloses()
        {
            ContinueableLevel();
            MinutePassed();
            // The continue counter starts at zero, so this first continue is the one that opens
            // the watch-ad popup.
            Run("tap Level_GameWFF1");
            Assert.True(PopupOpen);
            Run("wait 1.2");
            Run("tap WatchAdButton");
            // Audio is muted while the ad plays and comes back about a second later.
            Assert.Equal(0f, AudioListener.volume);
            Run("wait 1");
            Assert.Equal(1f, AudioListener.volume);
            Run("wait 3");
            Assert.Equal("GameLevel1WFF", Scene);

            // Continues two to five open no popup; each loads the level and shows exactly one
            // interstitial, with banners left out of the comparison.
            for (int i = 1; i < 5; i++)
            {
                Run("tap BackButton");
                Run("wait 3");
                MinutePassed();
                _shown.Clear();
                Run("tap Level_GameWFF1");
                Assert.False(PopupOpen);
                Run("wait 3");
                Assert.Equal("GameLevel1WFF", Scene);
                Assert.Equal(new[] { AdType.Interstitial }, _shown.FindAll(a => a != AdType.Banner_bottom));
            }

            // The sixth continue opens the popup again; buying the full version from it stays in
            // the menu until the purchase is recorded, and press 1 then enters the level.
            Run("tap BackButton");
            Run("wait 3");
            MinutePassed();
            Run("tap Level_GameWFF1");
            Run("wait 1.2");
            Run("tap BuyFullVersionButton");
            Assert.Equal("MenuChooseLevelAndroid", Scene);
            AndroidInAppPurchaseManager.RecordTestPurchase(InAppDictionary.GetInAppIdByEnum(ProductType.UnlockAllGameLevels));
            Run("wait 3");
            Run("press 1");
            Assert.Equal("GameLevel1WFF", Scene);
        }

        [Fact]
        public void J23_TheGameStartsAdsScenesShowBannersAndALoadWithAdShowsAnInterstitial()
        {
            Start("Logo");
            Assert.True(Ads.IsAvailable(AdType.Interstitial));
            Run("wait 4");
            Assert.Equal("MenuMain", Scene);
            Assert.Contains(AdType.Banner_bottom, _shown);
            Assert.Equal(1f, AudioListener.volume);

            MinutePassed();
            _shown.Clear();
            LevelChanger.Instance.StartLoadLevel(LevelId.GameLevel1WFF, true, true);
            Run("wait 1.2");
            Assert.Equal(new[] { AdType.Interstitial }, _shown);
            Assert.Equal(0f, AudioListener.volume);
            Run("wait 1");
            Assert.Equal(1f, AudioListener.volume);
        }

        [Fact]
        public void EveryTenthCompletedQuestStepShowsAnInterstitial()
        {
            Start("GameLevel1");
            int completed = 0;
            Action<AbstractQuestObject> count = o => completed++;
            AbstractQuestObject.OnComplete += count;
            MinutePassed();
            foreach (var command in Level1Steps)
            {
                Run(command);
                // Checked after every command: no interstitial until the tenth step completes,
                // then exactly one; after 12 completions, for example, the count is still 1, and
                // the InRange check below keeps the run under twenty.
                Assert.Equal(completed < 10 ? 0 : 1, _shown.Count(a => a == AdType.Interstitial));
            }
            AbstractQuestObject.OnComplete -= count;
            Assert.InRange(completed, 10, 19);
        }

        [Fact]
        public void TheCooldownHoldsFullScreenAdsButNotBanners()
        {
            Start("MenuMain");
            // Without MinutePassed the cooldown refuses the interstitial while a banner still
            // shows; the interstitial shown next restarts the cooldown, so the skippable ad right
            // after it is refused.
            Assert.False(Ads.Show(AdType.Interstitial));
            Assert.True(Ads.Show(AdType.Banner_top));
            MinutePassed();
            Assert.True(Ads.Show(AdType.Interstitial));
            Assert.False(Ads.Show(AdType.Skipable));
            Run("wait 1.2");
        }

        [Fact]
        public void NoAdShowsOnceAdsAreOffButRewardsStay()
        {
            Start("MenuMain");
            // Buying this pack is what turns the ads off in this test.
            AndroidInAppPurchaseManager.RecordTestPurchase(InAppDictionary.GetInAppIdByEnum(ProductType.ScrewPack2));
            Run("wait 0.2");
            Run("press 1");
            MinutePassed();
            _shown.Clear();
            LevelChanger.Instance.StartLoadLevel(LevelId.MenuChooseLevel, true, true);
            Run("wait 3");
            Assert.Empty(_shown);
            Assert.False(Ads.Show(AdType.Interstitial));
            // A rewarded ad for the tips cooldown still shows with ads off.
            Assert.True(Ads.Show(AdType.Rewarded, "tip_cooldown"));
            Run("wait 1.2");
        }

        [Fact]
        public void TheTipsAdShortensTheCooldownAndItsRewardPaysNoScrews()
        {
            Start("GameLevel1");
            CommonPopupsManager.ShowPopup(PopupId.CommonTips);
            Run("wait 1.2");
            // Using a tip first starts the cooldown that the rewarded ad then shortens.
            Run("tap TipsUse");
            Run("wait 1.5");
            CommonPopupsManager.ShowPopup(PopupId.CommonTips);
            Run("wait 1.2");
            int before = TipsManager.TimeToResetTipInt;
            Run("tap TipsWatchAd");
            Run("wait 1.2");
            Assert.Contains(AdType.Rewarded, _shown);
            Assert.Equal(1, PlayerPrefs.GetInt("TIPS_WATCHED_ADS_FOR_COOLDOWN"));
            // The ad takes about 600 seconds off; the twenty-second band allows for time passing
            // during the waits.
            Assert.InRange(before - TipsManager.TimeToResetTipInt, 590, 610);
            Assert.Equal(0, PremiumCurrencyController.Instance.CurrencyCount);
        }

        /// <summary>
        /// Because the class lists IDisposable itself, the interface maps to this method, which
        /// hides World's Dispose and calls it last.
        /// </summary>
        public new void Dispose()
        {
            AdShowedCnt.SetValue(null, 0);
            AndroidInAppPurchaseManager.Client.Inventory.Purchases.Clear();
            AudioListener.volume = 1f;
            base.Dispose();
        }
    }
}
