/*
 * Plays level 1 through the scripted host with tap, drag, swipe and wait commands, then asserts on
 * quest states, inventory, saved progress, hints and the scenes that follow. StartLevel writes a
 * difficulty save from the Logo scene and hands over to ContinueLevel, which loads the level scene
 * directly. Play runs one or more command arrays back to back in order. The four stage arrays are
 * meant to be played as Lights, Screwdriver, Phone, Door, and several tests stop partway by
 * slicing them with Take and Skip, so the position of each command in an array matters.
 */
using System.Globalization;
using System.Linq;
using Com;
using Com.Game;
using Com.Game.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class Level1Tests : World
    {
        /// <summary>
        /// First stage, 20 commands. Take(8) ends on "tap NewBulb" before its wait, Take(9) also
        /// includes that "wait 3", and Skip(1) drops only the opening "wait 10" for a test that has
        /// already waited.
        /// </summary>
        private static readonly string[] Lights =
        {
            "wait 10", "tap Flashlight", "wait 2", "tap Switch", "wait 5", "tap SwitchBox", "wait 5", "tap NewBulb", "wait 3",
            "tap InventoryButton", "wait 1", "drag Level1Lamp(Clone) LampSocket", "wait 2", "swipe 100 540 1800 540", "swipe 100 540 1800 540", "wait 3",
            "tap Switch", "wait 2", "tap Flashlight", "wait 12",
        };

        /// <summary>
        /// Second stage: pick up the screwdriver and drag it from the inventory onto the smoking
        /// socket.
        /// </summary>
        private static readonly string[] Screwdriver =
        {
            "tap Screwdriver", "wait 3", "tap InventoryButton", "wait 3", "drag Level1Screwdriver(Clone) SmokingSocket", "wait 8",
        };

        /// <summary>
        /// Third stage. PhoneSteps slices it by index: 0 to 5 end after the charger pick-up, 6 to
        /// 11 tape the broken plug, 12 to 19 end after the PSU is dragged onto the phone, and 20 to
        /// 25 end after the tape is dragged onto the router.
        /// </summary>
        private static readonly string[] Phone =
        {
            "tap Hat", "wait 18", "tap PhoneShelf", "wait 3", "tap Charger", "wait 3", "tap Tape", "wait 3", "tap InventoryButton", "wait 1",
            "drag Level1InsulatingTape(Clone) BrokenPlug", "wait 3", "tap WireCoil", "wait 3", "tap InventoryButton", "wait 1",
            "drag Level1PhoneWire(Clone) WallSocket", "wait 3", "drag Level1PhonePSU(Clone) Level1MobilePhone(Clone)", "wait 3",
            "drag Level1PhoneAndPSU(Clone) ChargerSocket", "wait 3", "tap ChargingPhone", "wait 11",
            "drag Level1InsulatingTape(Clone) Router", "wait 2", "tap Handle", "wait 3", "tap InventoryButton", "wait 1",
            "drag Level1Handle(Clone) Drawer1", "wait 2", "tap Drawer1Front", "wait 1", "tap Antenn", "wait 3", "tap InventoryButton", "wait 1",
            "drag Level1RouterAntenn(Clone) RouterTop", "wait 3", "tap ChargingPhone", "wait 3", "tap Phone3Close", "wait 2", "tap Notebook", "wait 3",
            "tap InventoryButton", "wait 1", "drag Level1PhoneNumber(Clone) PhoneDial", "wait 2", "drag Level1PhoneNumber(Clone) PhoneDial", "wait 6",
        };

        /// <summary>
        /// Last stage; its final pick-up completes the level, which J10 relies on. The drum taps
        /// are played as given.
        /// </summary>
        private static readonly string[] Door =
        {
            "tap CodeNote", "wait 3", "tap CodeLock", "wait 2", "tap Drum0", "wait 0.5", "tap Drum0", "wait 0.5", "tap Drum1", "wait 3",
            "tap Key", "wait 3", "tap Hook", "wait 3", "tap InventoryButton", "wait 1", "drag Level1CommodeDrawerKey(Clone) CommodeLock", "wait 2",
            "drag Level1Hook(Clone) CommodeInside", "wait 2", "tap Door", "wait 1", "tap DoorLock", "wait 2", "tap Weight", "wait 3", "tap Casket", "wait 3",
            "tap InventoryButton", "wait 1", "drag Level1Weight(Clone) Scales", "wait 2", "drag Level1CasketBattery(Clone) Statuette", "wait 5",
            "tap Door", "wait 2", "tap Door", "wait 2", "tap Aqualung", "wait 4",
        };

        /// <summary>The save that choosing a difficulty in the level choice writes, then the level.</summary>
        private static void StartLevel(GameLevelsDifficulty difficulty)
        {
            // The Logo scene comes first, so the level save is written from outside the level
            // scene.
            Load("Logo");
            GameLevelsSavesConfig.SetLevelDifficulty(GameLevelId.GameLevel1, difficulty);
            // ChangeDifficulty is what clears the level's earlier progress; J13 shows states and
            // inventory going back to their start after it.
            GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel1).ChangeDifficulty();
            ContinueLevel();
        }

        private static void ContinueLevel()
        {
            // Loads the level scene straight from the save, without going through the menu, so it
            // serves both a first start and a continue.
            SceneManager.LoadScene("GameLevel1");
            // The short wait lets the newly loaded scene run before any Find looks for its
            // objects.
            Run("wait 0.1");
        }

        private static void Play(params string[][] parts)
        {
            // Flattening keeps both the order of the parts and the order of commands within each
            // part.
            foreach (var command in parts.SelectMany(a => a))
            {
                Run(command);
            }
        }

        /// <summary>
        /// Quest objects are looked up by scene name, such as "105.Pomogator", and their current
        /// state is read.
        /// </summary>
        private static QuestObjectState State(string index) => Find<AbstractQuestObject>(index).State;

        private static bool InInventory(InventoryObjectType type) => InventoryManager.Instance.IsExistsInInventory(type);

        /// <summary>
        /// The line the in-level guide is currently showing.
        /// </summary>
        private static string Guide => Find<tk2dTextMesh>("GuideText").text;

        [Fact]
        public void J10_TheLastPickUpCompletesTheLevelThenWinPopupComicsAndLevelChoice()
        {
            // On ligth difficulty, playing all four stages in order has to be enough to finish the
            // level.
            StartLevel(GameLevelsDifficulty.ligth);
            Play(Lights, Screwdriver, Phone, Door);
            var level = GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel1);

            Assert.Equal(QuestObjectState.Complete, State("Level1"));
            Assert.Equal(GameLevelState.Complete, level.LevelState);
            Assert.True(level.IsComplete);
            Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameLevel1Complete).ActionsCount > 0);
            Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameLevelSpeedRun).ActionsCount > 0);
            // Completion opens the win popup, not a plain popup.
            Assert.NotNull(CommonPopupsManager.ActivePopupWindow.GetComponent<GameWinPopupManager>());

            Run("wait 2");
            // Closing the win popup leads to the comics scene, and once the comics end after about
            // 30 waited units the level choice menu shows level 1 as complete.
            Run("tap WinClose");
            Run("wait 4");
            Assert.Equal("ComicsScene", Scene);
            Run("wait 30");
            Assert.Equal("MenuChooseLevelAndroid", Scene);
            Assert.Equal("Complete", Find<tk2dTextMesh>("GameLevel1_Complete").text);
        }

        [Fact]
        public void J13_ContinuingBringsBackStatesLooksAndInventoryAndANewDifficultyClearsThem()
        {
            StartLevel(GameLevelsDifficulty.ligth);
            // Nine commands: the bulb has been tapped and its 3-unit wait has passed, so the lamp
            // quest is done and the next one is active.
            Play(Lights.Take(9).ToArray());
            Assert.Equal(QuestObjectState.Active, State("105.Pomogator"));

            // Going back to Logo and then ContinueLevel reloads the level from its save without
            // touching the difficulty.
            Load("Logo");
            ContinueLevel();
            Assert.Equal(QuestObjectState.Complete, State("104.Lamp"));
            Assert.Equal(QuestObjectState.Active, State("105.Pomogator"));
            // The shadow look object's Condition and the removed NewBulb both come back from the
            // save, not only the quest states and the inventory.
            Assert.Equal(1, Find<Com.Game.Level1.GameLevel1AddObjectShadow>("ShadowLook").Condition);
            Assert.True(InInventory(InventoryObjectType.Level1Lamp));
            Assert.DoesNotContain(Engine.ActiveObjects(), g => g.name == "NewBulb");

            Load("Logo");
            // Only ChangeDifficulty is called here, with no new difficulty set, and that alone
            // resets the first quests and empties the inventory.
            GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel1).ChangeDifficulty();
            ContinueLevel();
            Assert.Equal(QuestObjectState.Active, State("101.Flashligth"));
            Assert.Equal(QuestObjectState.Unactive, State("104.Lamp"));
            Assert.False(InInventory(InventoryObjectType.Level1Lamp));
        }

        [Fact]
        public void J14_TutorHandRiddleHelpAfterAContinueTipsCooldownAdAndHintStar()
        {
            // The whole run uses the German culture, so the count and cooldown texts asserted
            // below are checked under that culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            StartLevel(GameLevelsDifficulty.normal);
            // After 10 units on a fresh level the tutorial hand is visible and sits exactly on the
            // flashlight, and the help button cannot yet be tapped.
            Run("wait 10");
            Assert.True(Find<tk2dSprite>("TutorHandSprite").color.a > 0);
            Assert.Equal(Find<Transform>("Flashlight").position, Find<Transform>("TutorHand").position);
            Assert.False(Find<Collider>("HelpButton").enabled);

            // Lights is played without its opening "wait 10", since that wait has already run.
            Play(Lights.Skip(1).ToArray(), Screwdriver, Phone);
            Load("Logo");
            ContinueLevel();
            // After a continue, the repeat-riddle button shows the riddle of the current step,
            // here the coded drawer.
            Run("tap RepeatRiddleButton");
            Run("wait 0.5");
            Assert.Equal("The drawer is locked with a code.", Guide);

            Run("tap HelpButton");
            Run("wait 1.5");
            Assert.Equal("1", Find<tk2dTextMesh>("TipsCountText").text);
            // Using the single tip shows that step's hint and stores the count of 0 in PlayerPrefs
            // under "TIPS".
            Run("tap TipsUse");
            Run("wait 0.5");
            Assert.Equal("Tap the code lock and turn the drums.", Guide);
            Assert.Equal(0, PlayerPrefs.GetInt("TIPS", 1));

            Run("wait 2");
            Run("tap HelpButton");
            Run("wait 2.5");
            Assert.Equal("0", Find<tk2dTextMesh>("TipsCountText").text);
            // With no tips left the cooldown has only just begun: its text starts at 59 minutes
            // and the bar is almost full, between 0.98 and 1.
            Assert.StartsWith("59:", Find<tk2dTextMesh>("TipsCooldownText").text);
            Assert.InRange(Find<tk2dUIProgressBar>("TipsCooldown").Value, 0.98f, 1f);
            // Watching an ad for the cooldown is counted in PlayerPrefs; buying then brings the
            // count back to 1.
            Run("tap TipsWatchAd");
            Run("wait 3");
            Assert.Equal(1, PlayerPrefs.GetInt("TIPS_WATCHED_ADS_FOR_COOLDOWN", 0));
            Run("tap TipsBuy");
            Assert.Equal("1", Find<tk2dTextMesh>("TipsCountText").text);
            Run("tap TipsClose");

            // With no input for 32 units the hint star appears at the x position of the scene
            // object the quest manager is currently guiding to.
            Run("wait 32");
            Assert.True(Find<tk2dSprite>("HintStar").color.a > 0);
            Assert.Equal(BaseQuestManager.GetCurrentGuidObject().SceneObject.transform.position.x, Find<Transform>("HintStar").position.x);
        }

        [Fact]
        public void J15_PickUpPanelHelperWithItsHintStarWrongPartAndMiniGameWithoutResult()
        {
            StartLevel(GameLevelsDifficulty.ligth);
            // Eight commands end on "tap NewBulb" before its wait, so the lamp quest is still
            // active while the pick-up is in flight.
            Play(Lights.Take(8).ToArray());
            Assert.Equal(QuestObjectState.Active, State("104.Lamp"));
            Run("wait 2.5");
            Assert.True(InInventory(InventoryObjectType.Level1Lamp));
            // After the pick-up the lamp's clone sits in the first inventory slot.
            Assert.Equal(Find<Transform>("Slot0"), Find<Transform>("Level1Lamp(Clone)").parent);
            Run("wait 31");
            Assert.True(Find<tk2dSprite>("HintStar").color.a > 0);
            // During the helper step the hint star points at the inventory button rather than at a
            // scene object.
            Assert.Equal(Find<Transform>("InventoryButton").position.x, Find<Transform>("HintStar").position.x);

            Run("tap InventoryButton");
            Run("wait 1");
            // Opening the inventory panel is what completes the helper quest.
            Assert.Equal(QuestObjectState.Complete, State("105.Pomogator"));
            Assert.True(Find<InventoryPanel>("InventoryPanel").IsShowed);

            // Dropping the lamp on the wrong object shows a refusal and, after a wait, returns the
            // clone to the origin of its slot.
            Run("drag Level1Lamp(Clone) Flashlight");
            Assert.Equal("That doesn't fit here.", Guide);
            Run("wait 1");
            Assert.Equal(Vector3.zero, Find<Transform>("Level1Lamp(Clone)").localPosition);

            Run("drag Level1Lamp(Clone) LampSocket");
            Run("wait 2");
            // Short swipes over each half of the screen, instead of the full-width swipes Lights
            // uses, leave the socket mini game unsolved. Closing its popup then keeps the lamp
            // quest active and the lamp in the inventory and draggable.
            Play(new[] { "swipe 100 540 600 540", "swipe 1300 540 1800 540", "swipe 100 540 600 540", "swipe 1300 540 1800 540" });
            Run("tap LampPopupClose");
            Run("wait 2");
            Assert.Equal(QuestObjectState.Active, State("107.LightbulbToLamp"));
            Assert.True(InInventory(InventoryObjectType.Level1Lamp));
            Assert.True(Find<Collider>("Level1Lamp(Clone)").enabled);

            Run("tap InventoryButton");
            Run("wait 1");
            // Closing the panel turns off the lamp's collider, so inventory items can only be
            // dragged while the panel is shown.
            Assert.False(Find<InventoryPanel>("InventoryPanel").IsShowed);
            Assert.False(Find<Collider>("Level1Lamp(Clone)").enabled);
        }

        [Fact]
        public void PhoneSteps_GroupsWaitForAllPartsSequencesGoOnAndPartsAreUsedUpByCount()
        {
            StartLevel(GameLevelsDifficulty.ligth);
            // Phone commands 0 to 5: finding the PSU completes its step, but the charger group
            // stays active until all its parts are done, and the plug step has not begun.
            Play(Lights, Screwdriver, Phone.Take(6).ToArray());
            Assert.Equal(QuestObjectState.Complete, State("303.FindPSU"));
            Assert.Equal(QuestObjectState.Active, State("303.ChargerGroup"));
            Assert.Equal(QuestObjectState.Unactive, State("305.PhonePlugBroken"));

            // Commands 6 to 11 tape the plug, which finishes the group. The tape stays in the
            // inventory because it is used again on the router.
            Play(Phone.Skip(6).Take(6).ToArray());
            Assert.Equal(QuestObjectState.Complete, State("303.ChargerGroup"));
            Assert.Equal(QuestObjectState.Complete, State("305.PhonePlugBroken"));
            Assert.True(InInventory(InventoryObjectType.Level1InsulatingTape));

            // Commands 12 to 19 combine the PSU and the phone, so both separate items leave the
            // inventory and the charging step becomes active.
            Play(Phone.Skip(12).Take(8).ToArray());
            Assert.False(InInventory(InventoryObjectType.Level1MobilePhone));
            Assert.False(InInventory(InventoryObjectType.Level1PhonePSU));
            Assert.Equal(QuestObjectState.Complete, State("308.CombinePhone"));
            Assert.Equal(QuestObjectState.Active, State("309.PhoneCharging"));

            // Commands 20 to 25 put the tape on the router, its second use, and only after that is
            // it gone from the inventory.
            Play(Phone.Skip(20).Take(6).ToArray());
            Assert.Equal(QuestObjectState.Complete, State("312.Router"));
            Assert.False(InInventory(InventoryObjectType.Level1InsulatingTape));
        }
    }
}
