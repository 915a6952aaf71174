/*
 * Exercises the level choice store: prices, the connecting overlay, paid and unpaid purchases,
 * restore, rewarded ad screws and the offline dialogs. Purchases are recorded through the purchase
 * manager's test hook and checked after a short wait, through the currency, ad, level and product
 * dictionary state. Dispose clears the recorded purchases and resets the ads loaded flag, because
 * both are static and would otherwise change the tests that follow.
 */
using System;
using System.IO;
using System.Linq;
using Com;
using Com.Services.InApp;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests : World, IDisposable
    {
        private static int Screws => PremiumCurrencyController.Instance.CurrencyCount;

        /// <summary>
        /// True when any active object has exactly this name, which is how overlays and buttons are
        /// seen to show or hide.
        /// </summary>
        private static bool Shown(string name) => Engine.ActiveObjects().Any(g => g.name == name);

        /// <summary>
        /// Loads the level choice scene and opens the store. The 1.2 wait lets it finish opening
        /// before labels are read.
        /// </summary>
        private static void OpenStore()
        {
            Load("MenuChooseLevelAndroid");
            Run("tap StoreButton");
            Run("wait 1.2");
        }

        /// <summary>
        /// Checks every level id in the enum, not only the ones on screen.
        /// </summary>
        private static void AllLevelsAre(GameLevelState state)
        {
            foreach (GameLevelId id in Enum.GetValues(typeof(GameLevelId)))
            {
                Assert.Equal(state, GameLevelDictionary.GetGameLevelData(id).LevelState);
            }
        }

        /// <summary>
        /// Maps the product enum to its store id and records a purchase for it. The tests then wait
        /// 0.2 before checking what it granted.
        /// </summary>
        private static void Buy(ProductType product) => AndroidInAppPurchaseManager.RecordTestPurchase(InAppDictionary.GetInAppIdByEnum(product));

        [Fact]
        public void J20_StoreShowsPricesAndAnUnpaidPurchaseGrantsNothing()
        {
            OpenStore();
            Assert.Equal("0.99 USD", Find<tk2dTextMesh>("BuyScrewPack1Price").text);
            Assert.Equal("4.99 USD", Find<tk2dTextMesh>("BuyScrewPack2Price").text);
            Assert.Equal("2.99 USD", Find<tk2dTextMesh>("BuyAllPrice").text);

            // A buy tap shows the connecting overlay at once, and with no purchase recorded it is
            // gone after 0.2.
            GameHost.Tap("BuyScrewPack2");
            Assert.True(Shown("ConnectionToStore"));
            Assert.Equal("Connecting to Google Play...", Find<tk2dTextMesh>("ConnectionToStoreLabel").text);
            Run("wait 0.2");
            Assert.False(Shown("ConnectionToStore"));
            Run("tap BuyAll");

            // Nothing was paid, so nothing is granted: 0 screws, ads still active, GameLevel3
            // locked, BuyAll still shown and no dialog open.
            Assert.Equal(0, Screws);
            Assert.True(AdvertismentController.Instance.IsAdActive);
            Assert.Equal(GameLevelState.Locked, GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel3).LevelState);
            Assert.True(Shown("BuyAll"));
            Assert.Null(MobileSystemDialog.Open);
        }

        [Fact]
        public void PaidProductsGrantWhatTheDictionarySaysAndTurnAdsOff()
        {
            OpenStore();
            Run("tap BuyScrewPack1");
            Buy(ProductType.ScrewPack1);
            Run("wait 0.2");
            // ScrewPack1 grants 1000 screws and turns ads off. Its purchase is removed from the
            // client inventory, and press 1 closes the thanks dialog.
            Assert.Equal(1000, Screws);
            Assert.False(AdvertismentController.Instance.IsAdActive);
            Assert.Equal("Thank you for your purchase!", MobileSystemDialog.Open.Message);
            Assert.Empty(AndroidInAppPurchaseManager.Client.Inventory.Purchases);
            Run("press 1");

            Buy(ProductType.UnlockAllGameLevels);
            Run("wait 0.2");
            Run("press 1");
            // Unlocking all levels sets every level to Start and hides BuyAll, leaving the screws
            // at 1000.
            AllLevelsAre(GameLevelState.Start);
            Assert.False(Shown("BuyAll"));
            Assert.Equal(1000, Screws);
        }

        [Fact]
        public void RestoreGrantsAnOwnedNonConsumableAndHidesTheOverlay()
        {
            OpenStore();
            Buy(ProductType.UnlockAllGameLevels);
            Run("wait 0.2");
            Run("press 1");
            // Deleting the saved prefs file resets local state while the recorded purchase stays
            // with the store client, which restore then grants back.
            File.Delete(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
            OpenStore();
            Assert.Equal(GameLevelState.Locked, GameLevelDictionary.GetGameLevelData(GameLevelId.GameWFF3).LevelState);

            Run("tap RestorePurchases");
            // Right after the restore tap there is no overlay and the levels are already unlocked.
            Assert.False(Shown("ConnectionToStore"));
            AllLevelsAre(GameLevelState.Start);
            Assert.True(((NonConcumableProductData)InAppDictionary.GetInAppDataByEnum(ProductType.UnlockAllGameLevels)).IsPurchased);
            Assert.False(AdvertismentController.Instance.IsAdActive);
        }

        [Fact]
        public void J21_FreeScrewsComeFromARewardedAdAndFlyToTheCounter()
        {
            OpenStore();
            // The button is fully opaque while ads are available. A rewarded ad gives 75 screws
            // within the wait, the flying currency appears, and the label shows 75 once it lands.
            Assert.Equal(1f, Find<tk2dSprite>("FreeScrews").color.a);
            Run("tap FreeScrews");
            Run("wait 1");
            Assert.Equal(75, Screws);
            Assert.True(Shown("CurrencyReceived(Clone)"));
            Run("wait 2");
            Assert.Equal("75", Find<tk2dTextMesh>("ScrewsLabel").text);

            // With ads off, the button fades to alpha 0 and its collider is disabled so it cannot
            // be tapped.
            Run("set ads off");
            Run("wait 3");
            Assert.Equal(0f, Find<tk2dSprite>("FreeScrews").color.a);
            Assert.False(GameHost.Find("FreeScrews").GetComponent<Collider>().enabled);
        }

        [Fact]
        public void ARewardGoesOnlyToTheReceiverOfItsTag()
        {
            OpenStore();
            // A rewarded ad shown under another tag must not grant the store's screws.
            AdvertismentController.Instance.Show(Com.Services.Advertisment.AdType.Rewarded, "tip_cooldown");
            Run("wait 1.5");
            Assert.Equal(0, Screws);
        }

        [Fact]
        public void J30_OfflineBuyRestoreAndRateShowTheLostInternetDialogOnly()
        {
            OpenStore();
            // Offline, buy and restore each show their own message in a dialog instead of the
            // overlay, and nothing is granted.
            Run("set internet off");
            Run("tap BuyScrewPack1");
            Assert.Equal("Connect to the internet to make a purchase.", MobileSystemDialog.Open.Message);
            Assert.False(Shown("ConnectionToStore"));
            Run("press 1");
            Assert.Null(MobileSystemDialog.Open);

            Run("tap RestorePurchases");
            Assert.Equal("Connect to the internet to restore purchases.", MobileSystemDialog.Open.Message);
            Run("press 1");
            Assert.Equal(0, Screws);

            // The voting button in settings uses the same title with its own message.
            Load("MenuMain");
            Run("set internet off");
            Run("tap SettingsButton");
            Run("wait 1.2");
            Run("tap VotingButton");
            Assert.Equal("No internet connection", MobileSystemDialog.Open.Title);
            Assert.Equal("Connect to the internet to open the page.", MobileSystemDialog.Open.Message);
            Run("press 1");
        }

        /// <summary>
        /// Because the class declares IDisposable again, the interface maps to this new method, so
        /// xUnit's disposal reaches it and it then runs the base cleanup.
        /// </summary>
        public new void Dispose()
        {
            AndroidInAppPurchaseManager.Client.Inventory.Purchases.Clear();
            AppodealAds.Unity.Api.Appodeal.AdsLoaded = true;
            base.Dispose();
        }
    }
}
