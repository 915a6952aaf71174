/*
 * Tests the level choice menu, the comics scene and the screw currency through the scripted host,
 * reading names, texts and positions of scene objects and the host's output lines. The constructor
 * resets two static fields before each test, since they carry over between scenes. Small helpers
 * give currency, buy level 1, answer the age question and check from the output whether a command
 * began to load a scene. Several tests write an empty level save file first so they can check
 * whether a menu action keeps it or deletes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Com;
using Com.Comics;
using Com.Game.Serialization;
using Com.MenuChooseLevel;
using Com.Services;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LevelChoiceTests : World
    {
        private const string Menu = "MenuChooseLevelAndroid";

        public LevelChoiceTests()
        {
            // Static fields: the cached menu scroll position and the scene that follows the end of
            // the comics, both set to known values for each test.
            MenuChooseLevelScroll.CachedPos = 1;
            ComicsSceneManager.LevelToLoadOnComicsEnd = LevelId.MenuChooseLevel;
        }

        private static GameLevelData Level(GameLevelId id) => GameLevelDictionary.GetGameLevelData(id);

        /// <summary>
        /// Whether any active object in the scene has exactly this name.
        /// </summary>
        private static bool Shown(string name) => Engine.ActiveObjects().Any(g => g.name == name);

        private static string Text(string name) => Find<tk2dTextMesh>(name).text;

        /// <summary>
        /// The page strip's local x shows which menu page is in view.
        /// </summary>
        private static float PagesX => Find<Transform>("Pages").localPosition.x;

        /// <summary>
        /// Negative amounts take screws away, as J19 does.
        /// </summary>
        private static void Screws(int amount) => PremiumCurrencyController.Instance.AddCurrency(amount);

        /// <summary>Runs a command and tells whether it began to load the scene (it may have no builder yet).</summary>
        private static bool Loads(string command, string scene)
            => Regex.IsMatch(Output(command), @"(\[scene\] |Scene ')" + scene + @"\b");

        /// <summary>From a new player's menu: buys level 1 with screws the test gives.</summary>
        private static void BuyLevel1()
        {
            Load(Menu);
            // 5000 screws is exactly the price of level 1, since the locked-level test unlocks it
            // with 4999 plus 1 and is left with 0.
            Screws(5000);
            Run("wait 1");
            Run("tap GameLevel1_Offer");
        }

        private static void AnswerSum(bool right)
        {
            // Adds up every number in the question, so a question reading "12 + 7" gives 19.
            var sum = Regex.Matches(Text("AgeQuestion"), @"\d+").Sum(m => int.Parse(m.Value));
            // Picks the first of the three answer labels whose text equals the sum when right is
            // true, or differs from it when false. First throws when no label fits.
            var answer = Enumerable.Range(0, 3).First(i => (Text("AnswerLabel" + i) == sum.ToString()) == right);
            Run("tap Answer" + answer);
        }

        [Fact]
        public void J3_SixLevelsShowStatesOffersAndPagesScroll()
        {
            Load(Menu);
            Assert.True(Shown("GameWFF1_Start"));
            foreach (var id in new[] { "GameWFF2", "GameWFF3", "GameLevel1", "GameLevel2", "GameLevel3" })
            {
                Assert.True(Shown(id + "_Locked"));
            }
            // A new player sees only the first repair level open, with the page strip at x -20.
            Assert.Equal(-20f, PagesX, 1);

            Screws(600);
            Run("wait 1");
            // With 600 screws only the 500-screw level shows an offer; the next one does not.
            Assert.Equal("500", Text("GameWFF2_Price"));
            Assert.False(Shown("GameWFF3_Offer"));

            Screws(5000);
            Run("wait 1");
            Run("tap GameLevel1_Offer");
            Assert.True(Shown("GameLevel1_Start"));
            Load(Menu);
            Run("swipe 1500 540 300 540");
            Run("wait 1");
            // A left swipe moves one page to x -40, and after the difficulty popup is closed two
            // right swipes bring the strip back to 0.
            Assert.Equal(-40f, PagesX, 1);
            Run("tap PreviewStart");
            Run("wait 1");
            Run("tap DifficultyClose");
            Run("wait 1.5");
            Run("swipe 300 540 1500 540");
            Run("swipe 300 540 1500 540");
            Run("wait 1");
            Assert.Equal(0f, PagesX, 1);
            Load(Menu);
            // Loading the menu again shows x -40, not the 0 the last swipes left.
            Assert.Equal(-40f, PagesX, 1);
        }

        [Fact]
        public void J4_ScrewsOpenALockedLevelAndShortOfThemTheStoreAnswersUnpaid()
        {
            Load(Menu);
            Run("tap Level_GameWFF2");
            Assert.Equal("500", Text("GameWFF2_Price"));
            // Without screws the offer goes to the store, which logs a billing line; the level
            // stays locked, no screws are added and no popup opens.
            Assert.Contains("[billing]", Output("tap GameWFF2_Offer") + Output("wait 2"));
            Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameWFF2).LevelState);
            Assert.Equal(0, PremiumCurrencyController.Instance.CurrencyCount);
            Assert.True(CommonPopupsManager.ActivePopupWindow == null);

            Screws(600);
            Run("wait 1");
            Run("tap GameWFF2_Offer");
            Run("wait 1");
            Assert.True(Shown("GameWFF2_Start"));
            Assert.False(Shown("GameWFF2_Offer"));
            // Buying with 600 screws opens the level and leaves 100.
            Assert.Equal("100", Text("ScrewsLabel"));
        }

        [Fact]
        public void J5_NewGameChoosesDifficultyClearsSavesAndPlaysTheStartComics()
        {
            BuyLevel1();
            var save = Path.Combine(FileManager.CacheFolderPath, "GameLevel1.txt");
            // An empty save file is written first so its removal can be checked.
            File.WriteAllText(save, "{}");
            Run("tap Level_GameLevel1");
            Run("wait 1");
            Run("tap DifficultyNormal");
            Run("wait 0.5");
            var question = Text("AgeQuestion");
            // Wrong answers keep the age check open and after some tries change the question. The
            // loop gives up after 10 tries, and the question must have changed by then.
            for (int i = 0; i < 10 && Text("AgeQuestion") == question; i++)
            {
                AnswerSum(false);
                Assert.True(Shown("DifficultyAgeControl"));
            }
            Assert.NotEqual(question, Text("AgeQuestion"));
            AnswerSum(true);
            Run("wait 2.5");

            Assert.Equal("ComicsScene", Scene);
            Assert.True(Shown("StartGameLevel1ComicsPage0"));
            Assert.Equal(GameLevelsDifficulty.normal, GameLevelsSavesConfig.GetLevelSavesConfig(GameLevelId.GameLevel1).CurrentDifficulty);
            // The chosen difficulty is also written to the saves file on disk, not only kept in
            // memory.
            var saved = JsonConvert.DeserializeObject<GameLevelSavesConfig[]>(File.ReadAllText(Path.Combine(FileManager.CacheFolderPath, "GameLevelsSavesVersions.txt")));
            Assert.Equal(GameLevelsDifficulty.normal, saved.First(c => c.GameLevelId == GameLevelId.GameLevel1).CurrentDifficulty);
            Assert.False(File.Exists(save));
            // Once the start comics have played, the level itself loads.
            Assert.True(Loads("wait 10", "GameLevel1"));
        }

        [Fact]
        public void J5_RestartAsksToConfirmAndClearsTheLevelsSaves()
        {
            BuyLevel1();
            Level(GameLevelId.GameLevel1).LevelState = GameLevelState.Continue;
            var save = Path.Combine(FileManager.CacheFolderPath, "GameLevel1.txt");
            File.WriteAllText(save, "{}");
            Load(Menu);
            Run("tap GameLevel1_Restart");
            Run("wait 1");
            Run("tap DifficultyLight");
            Run("wait 0.5");
            // Saying no to the restart closes the popup, stays in the menu and keeps the save.
            Run("tap DifficultyNo");
            Run("wait 1.5");
            Assert.True(CommonPopupsManager.ActivePopupWindow == null);
            Assert.Equal(Menu, Scene);
            Assert.True(File.Exists(save));

            Run("tap GameLevel1_Restart");
            Run("wait 1");
            Run("tap DifficultyLight");
            Run("wait 0.5");
            Run("tap DifficultyYes");
            Run("wait 2.5");
            Assert.Equal("ComicsScene", Scene);
            Assert.False(File.Exists(save));
            // Saying yes deletes the save, plays the comics and stores the newly chosen
            // difficulty.
            Assert.Equal(GameLevelsDifficulty.ligth, GameLevelsSavesConfig.GetLevelSavesConfig(GameLevelId.GameLevel1).CurrentDifficulty);
        }

        [Fact]
        public void J6_ContinueLoadsTheLevel()
        {
            BuyLevel1();
            Level(GameLevelId.GameLevel1).LevelState = GameLevelState.Continue;
            var save = Path.Combine(FileManager.CacheFolderPath, "GameLevel1.txt");
            File.WriteAllText(save, "{}");
            Load(Menu);
            Assert.True(Shown("GameLevel1_Continue"));
            Run("tap Level_GameLevel1");
            // A level in the Continue state loads at once with no popup and keeps its save file.
            Assert.True(CommonPopupsManager.ActivePopupWindow == null);
            Assert.True(Loads("wait 1.5", "GameLevel1"));
            Assert.True(File.Exists(save));
        }

        [Fact]
        public void J7_RepairLevelPlaysItsComicsTheFirstTimeThenLoads()
        {
            Load(Menu);
            Run("tap Level_GameWFF1");
            Run("wait 1.5");
            Assert.Equal("ComicsScene", Scene);
            Run("tap StartWffComicsPage0");
            // The load may begin on the tap of the last page or during the wait after it, so
            // either is accepted.
            Assert.True(Loads("tap StartWffComicsPage1", "GameLevel1WFF") || Loads("wait 2", "GameLevel1WFF"));
            Assert.True(ComicsDictionary.GetComicsDataByType(ComicsType.StartWffComics).IsShowed);

            Load(Menu);
            // The second time the comics are not shown again and the level loads directly.
            Assert.True(Shown("GameWFF1_Continue"));
            Run("tap Level_GameWFF1");
            Assert.True(Loads("wait 1.5", "GameLevel1WFF"));
        }

        [Fact]
        public void J8_PreviewCardHandUnlockWffLockerAndButtons()
        {
            Load(Menu);
            Run("wait 0.5");
            Assert.True(Find<tk2dSprite>("PreviewHand").color.a > 0f);
            // The preview hand is visible and PlayerPrefs records that it was shown.
            Assert.Equal(1, PlayerPrefs.GetInt("HAND_PREFS"));
            Assert.Equal("2.99 USD", Text("PreviewUnlockPrice"));
            // The start button cannot be tapped on the first preview card.
            Assert.False(Find<Collider>("PreviewStart").enabled);

            Run("swipe 1500 540 300 540");
            Run("tap PreviewUnlock");
            Run("wait 2");
            // The real-money unlock does not open the level, since the store does not complete the
            // purchase here.
            Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameLevel1).LevelState);

            Assert.True(Shown("PreviewWFFLocker"));
            Assert.Contains("[sound] MenuChoose.CompleteQuest2", Output("tap PreviewWFF"));
            Run("tap UnlockWFFButton");
            // Three taps on the unlock button mark level 1 complete.
            Run("tap UnlockWFFButton");
            Run("tap UnlockWFFButton");
            Assert.True(Level(GameLevelId.GameLevel1).IsComplete);
            Load(Menu);
            // On the next menu load the camera stays off through the reward presentation and turns
            // on after 5.5 units, with the presentation flag cleared and the locker sprite faded
            // out.
            Assert.False(Find<Camera>("Main Camera").enabled);
            Run("wait 5.5");
            Assert.True(Find<Camera>("Main Camera").enabled);
            Assert.False(Level(GameLevelId.GameLevel1).IsRewardPresentation);
            Assert.Equal(0f, Find<tk2dSprite>("PreviewWFFLockerSprite0").color.a, 2);

            // The social button logs the link it would open instead of leaving the app.
            Assert.Contains("[url] https://www.facebook.com/", Output("tap FacebookButton"));
            Run("tap GoToAchivementsButton");
            Run("wait 1");
            Assert.Equal(0f, PagesX, 1);
            // The device button's scene load may start on the tap or during the wait after it.
            Assert.True(Loads("tap DeviceSceneButton", "DeviceScene") || Loads("wait 1.5", "DeviceScene"));
        }

        [Fact]
        public void J9_ComicsPagesTurnThenItIsShownAndTheNextSceneLoads()
        {
            ComicsSceneManager.Comics = ComicsType.StartWffComics;
            Load("ComicsScene");
            Assert.True(Shown("StartWffComicsPage0"));
            Assert.False(Shown("StartWffComicsPage1"));
            // The first page turns by itself after 4 units, and tapping the last page ends the
            // comics and goes back to the menu set in the constructor.
            Run("wait 4");
            Assert.True(Shown("StartWffComicsPage1"));
            Run("tap StartWffComicsPage1");
            Run("wait 1.5");
            Assert.Equal(Menu, Scene);
            Assert.True(ComicsDictionary.GetComicsDataByType(ComicsType.StartWffComics).IsShowed);
            Assert.True(Shown("GameWFF1_Continue"));
        }

        [Fact]
        public void J19_TheCounterShowsEveryChangeAndEarnedScrewsFlyToIt()
        {
            Load(Menu);
            Assert.Equal("0", Text("ScrewsLabel"));
            var counter = GameObject.FindGameObjectWithTag("CurrencyVeiw").transform;
            // Giving screws with start and end positions spawns a flight holding one child per
            // screw, here 3.
            PremiumCurrencyController.Instance.AddCurrency(3, Vector3.zero, counter.position);
            var flight = Find<Transform>("CurrencyReceived(Clone)");
            Assert.Equal(3, flight.Cast<Transform>().Count());
            Run("wait 1");
            // The label shows the new total after 1 unit, and the flight object is gone 2.5 units
            // later.
            Assert.Equal("3", Text("ScrewsLabel"));
            Run("wait 2.5");
            Assert.False(Shown("CurrencyReceived(Clone)"));
            Screws(-1);
            Run("wait 1");
            Assert.Equal("2", Text("ScrewsLabel"));
        }

        [Fact]
        public void LockedLevelStaysLockedShortOfItsPrice()
        {
            Load(Menu);
            // One screw short of the 5000 price: neither the preview button nor the offer changes
            // the level or spends screws.
            Screws(4999);
            Run("swipe 1500 540 300 540");
            Run("tap PreviewUnlockForScrews");
            Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameLevel1).LevelState);
            Assert.False(Shown("GameLevel1_Offer"));
            Run("tap Level_GameLevel1");
            Run("tap GameLevel1_Offer");
            Run("wait 2");
            Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameLevel1).LevelState);
            Assert.Equal(4999, PremiumCurrencyController.Instance.CurrencyCount);

            Screws(1);
            // With exactly 5000 the unlock opens the level and leaves the balance at 0.
            Run("tap PreviewUnlockForScrews");
            Assert.Equal(GameLevelState.Start, Level(GameLevelId.GameLevel1).LevelState);
            Assert.Equal(0, PremiumCurrencyController.Instance.CurrencyCount);
        }

        [Fact]
        public void FreeLevelOpensWhenItsDependenciesAreDoneAndABlockingOneWiggles()
        {
            BuyLevel1();
            Run("tap Level_GameLevel3");
            // Tapping level 3 while level 1 is not done enlarges level 1's icon to show it is
            // blocking.
            Assert.True(Find<Transform>("GameLevel1_Icon").localScale.x > 1f);
            Assert.True(Shown("GameLevel2_Locked"));

            Level(GameLevelId.GameLevel1).IsComplete = true;
            Level(GameLevelId.GameLevel1).LevelState = GameLevelState.Complete;
            Load(Menu);
            Assert.True(Shown("GameLevel1_Complete"));
            // Once level 1 is complete, level 2 becomes free to start, while level 3 stays locked
            // behind level 2.
            Assert.True(Shown("GameLevel2_Start"));
            Assert.True(Shown("GameLevel3_Locked"));
        }
    }
}
