/*
 * Tests of the device scene: buying its parts with screws and collecting achievement rewards, each
 * reward paid only once. Each test drives the scene through Run and checks sprites, labels,
 * animator triggers and the screw count. Part and achievement state must survive a new start, so
 * Restart invokes SerializatorDeviceParts' private static Load by reflection, stores the result in
 * its private _partsData field and can then load a scene afresh. The constructor does the same
 * without a scene, so each test starts from what the data folder holds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Com;
using Com.Achivements;
using Com.Device;
using Com.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DeviceTests : World
    {
        /// <summary>
        /// Selects the private static members of SerializatorDeviceParts.
        /// </summary>
        private const BindingFlags Static = BindingFlags.Static | BindingFlags.NonPublic;

        public DeviceTests()
        {
            Restart();
        }

        /// <summary>A new start of the game: the device saves are read again from this data folder.</summary>
        private static void Restart(string scene = null)
        {
            var type = typeof(SerializatorDeviceParts);
            type.GetField("_partsData", Static).SetValue(null, type.GetMethod("Load", Static).Invoke(null, null));
            if (scene != null)
            {
                Load(scene);
            }
        }

        private static int Screws => PremiumCurrencyController.Instance.CurrencyCount;

        /// <summary>
        /// Tappable and Active ask the host engine which objects can currently be tapped or are
        /// active, matched by name.
        /// </summary>
        private static bool Tappable(string name) => Engine.TappableObjects().Any(g => g.name == name);

        private static bool Active(string name) => Engine.ActiveObjects().Any(g => g.name == name);

        [Fact]
        public void J17_LockedPartShowsPriceAndIsBoughtWithScrews()
        {
            Load("DeviceScene");
            // A locked part shows its background with the art fully transparent.
            Assert.Equal(0f, Find<tk2dSprite>("Part1Art").color.a);
            Assert.Equal(1f, Find<tk2dSprite>("Part1Bg").color.a);
            Assert.False(AchievementDictionary.GetAchivement(AchievementId.ReactorConnected).IsReadyToRecive);

            Run("tap Part1");
            Assert.Equal("100", Find<tk2dTextMesh>("BuyPrice").text);
            // With 150 screws and a price of 100, the purchase leaves 50.
            PremiumCurrencyController.Instance.AddCurrency(150);
            Run("tap BuyButton");

            Assert.Equal(50, Screws);
            Assert.False(Tappable("Part1"));
            Assert.Equal(1f, Find<tk2dSprite>("Part1Art").color.a);
            Assert.False(Tappable("BuyButton"));
            Assert.Contains("StartAnim", Find<Animator>("Part1Anim").Triggers);
            Assert.Contains("StartAnim", Find<Animator>("ReactorAnim").Triggers);
            Assert.True(AchievementDictionary.GetAchivement(AchievementId.ReactorConnected).IsReadyToRecive);
            Assert.True(Active("AchievementReactorConnectedReady"));
            // The unlock must already be in DeviceSaves.txt in the cache folder before the restart
            // below.
            Assert.Contains("\"IsUnlocked\": true", File.ReadAllText(FileManager.CacheFolderPath + "/DeviceSaves.txt"));

            Restart("DeviceScene");
            Assert.Equal(50, Screws);
            Assert.False(Tappable("Part1"));
            Assert.True(Tappable("Part2"));
            // After the restart Part1 stays bought, Part2 is the next tappable part, and Part2's
            // animation is not triggered.
            Assert.Empty(Find<Animator>("Part2Anim").Triggers);
        }

        [Fact]
        public void J18_EarnedAchievementIsCollectedOnceInTheDeviceSceneWhateverTheTapsWhileItsPopupMoves()
        {
            Load("MenuChooseLevelAndroid");
            // The button's animation starts only after an achievement has become ready and the
            // menu is loaded again.
            Assert.Empty(Find<Animator>("DeviceSceneButton").Triggers);
            AchievementDictionary.AchiveAction(AchievementId.GameLevel1Complete);
            Load("MenuChooseLevelAndroid");
            Assert.Contains("StartAnim", Find<Animator>("DeviceSceneButton").Triggers);
            Run("tap DeviceSceneButton");
            Run("wait 2");
            Assert.Equal("DeviceScene", Scene);
            Assert.True(Active("AchievementGameLevel1CompleteReady"));
            Assert.Equal(0, Find<tk2dSprite>("AchievementGameLevel1CompleteBg").spriteId);

            // Two taps half a second apart while the popup moves, then a tap right after Collect:
            // the reward must still be paid only once, 300 screws.
            Run("tap AchievementGameLevel1Complete");
            Run("wait 0.5");
            Run("tap AchievementGameLevel1Complete");
            Run("wait 0.5");
            Assert.Equal("300", Find<tk2dTextMesh>("AchievementReward").text);
            Assert.Equal("First repair", Find<tk2dTextMesh>("AchievementTitle").text);
            Assert.Equal("Collect", Find<tk2dTextMesh>("AchievementCollectLabel").text);
            Assert.NotNull(GameObject.Find("GameLevel1Complete(Clone)"));
            Run("tap AchievementCollect");
            Run("tap AchievementGameLevel1Complete");
            Run("wait 1.2");
            Assert.Equal(300, Screws);
            Assert.NotNull(GameObject.Find("CurrencyReceived(Clone)"));
            Run("wait 1");
            Assert.Equal("300", Find<tk2dTextMesh>("ScrewsLabel").text);
            Assert.False(Active("AchievementGameLevel1CompleteReady"));
            Assert.Equal(1, Find<tk2dSprite>("AchievementGameLevel1CompleteBg").spriteId);

            // Once collected, the reward no longer triggers the button's animation after a new
            // start.
            Restart("MenuChooseLevelAndroid");
            Assert.Empty(Find<Animator>("DeviceSceneButton").Triggers);
            Load("DeviceScene");
            Assert.Equal(300, Screws);
            Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameLevel1Complete).IsRecived);
            Assert.Equal(1f, Find<tk2dSprite>("AchievementGameLevel1CompletePreview").color.a);
        }

        [Fact]
        public void AnAchievementIsReadyOnceAndPaysOnce()
        {
            var raised = new List<AchievementId>();
            AchievementDictionary.OnAchievementReadyToRieceved += Raised;
            // Only GameLevel2Complete is reported, once, though it is acted on twice; one action
            // does not make FixikRank1 ready.
            AchievementDictionary.AchiveAction(AchievementId.FixikRank1);
            AchievementDictionary.AchiveAction(AchievementId.GameLevel2Complete);
            AchievementDictionary.AchiveAction(AchievementId.GameLevel2Complete);
            AchievementDictionary.OnAchievementReadyToRieceved -= Raised;
            Assert.Equal(new[] { AchievementId.GameLevel2Complete }, raised);
            Assert.False(AchievementDictionary.GetAchivement(AchievementId.FixikRank1).IsReadyToRecive);

            Load("DeviceScene");
            // 101 taps on the scene root still leave FixikRank1 unpaid: collecting it gives 0
            // screws.
            for (int i = 0; i < 101; i++)
            {
                Run("tap Root");
            }
            Run("tap AchievementFixikRank1");
            Run("wait 1");
            Run("tap AchievementCollect");
            Assert.True(Tappable("AchievementClose"));
            Run("tap AchievementClose");
            Run("wait 1.2");
            Assert.Equal(0, Screws);

            Run("tap AchievementGameLevel2Complete");
            Run("wait 1");
            Run("tap AchievementCollect");
            Run("wait 1.2");
            // Reopened after collecting, the achievement shows Collected with its button disabled,
            // and the total stays at 300, not 600.
            Run("tap AchievementGameLevel2Complete");
            Run("wait 1");
            Assert.Equal("Collected", Find<tk2dTextMesh>("AchievementCollectLabel").text);
            Assert.False(Tappable("AchievementCollect"));
            Run("tap AchievementClose");
            Run("wait 1.2");
            Assert.Equal(300, Screws);

            // A local function can be used before its declaration; both conversions of it to the
            // event's delegate compare equal, so the -= above removes the handler.
            void Raised(BaseAchievement a) => raised.Add(a.Achievement);
        }

        [Fact]
        public void APartIsBoughtOnceAndStaysLockedWhenShortOfScrews()
        {
            Load("DeviceScene");
            // 250 screws: Part1 costs 100 and leaves 150, below Part2's price of 200, so Part2's
            // purchase is refused and it stays locked after a restart.
            PremiumCurrencyController.Instance.AddCurrency(250);
            Run("tap Part1");
            Run("tap BuyButton");
            Run("tap Part1");
            Assert.False(Tappable("BuyButton"));

            Run("tap Part2");
            Assert.Equal("200", Find<tk2dTextMesh>("BuyPrice").text);
            Run("tap BuyButton");
            Assert.Equal(150, Screws);
            Assert.True(Tappable("Part2"));
            Assert.Equal(0f, Find<tk2dSprite>("Part2Art").color.a);
            Run("tap BuyClose");
            Assert.False(Tappable("BuyButton"));

            Restart("DeviceScene");
            Assert.True(Tappable("Part2"));
            Assert.False(Tappable("Part1"));
        }
    }
}
