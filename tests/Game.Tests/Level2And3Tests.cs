/*
 * Plays levels 2 and 3 from a save that Open writes, using short scripts that Play expands into
 * host commands. A script is a "|"-separated list of lines of space-separated words: "pick", "use"
 * and "put" are expanded into several commands, and any other line runs as it stands. Tests check
 * quest states, the Condition of counter objects, achievements and the return to the level choice
 * menu. Some tests cut a script at the position of a word with IndexOf, so the order of steps
 * inside the constants matters.
 */
using System;
using System.Linq;
using Com;
using Com.Game;
using Com.Game.Level2;
using Com.Game.Level3;
using Com.Game.Serialization;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Level2And3Tests : World
    {
        /// <summary>
        /// Verbatim strings can break across lines because Play trims each "|"-separated line,
        /// which removes the newline and the indentation.
        /// </summary>
        private const string Level2 = @"wait 11|pick AquariumLamp|use Level2Lamp AquariumLampSocket|tap Aquarium|tap AquariumSwitch|wait 17
            |pick Screwdriver|use Level2Screwdriver AquariumFilter|pick Brush|use Level2Brush AquariumGlass|pick FishFood|use Level2FishFoodPacket AquariumTop";

        private const string Level2End = @"tap Aquarium|wait 11|pick ClockKey|pick ClockArrows|use Level2Key ClockKeyhole
            |put Level2ClocksArrows ClockFace|wait 2|tap Clock|pick ToyCar|use Level2Auto CarTrack|pick Propeller|use Level2FanPropeller FanHub
            |put Level2Screwdriver FanMotor|tap FanButton|wait 10|pick SafeCode|use Level2SafeCode SafeLock|wait 2|tap Chest|wait 1|tap SafeDoor|tap SafeDoor|tap MetalDetector|wait 3";

        private const string Level3 = @"wait 14|tap DvdPlayer|wait 3|pick Disk|use Level3DiskClear DvdClosedSlot|wait 1|tap DvdButton
            |put Level3DiskClear DvdDiskSlot|wait 1|pick Remote|use Level3TVRemote TV|wait 8|tap Box|pick Tape|use Level3InsulatingTape Wire|tap Plug
            |tap Iron|tap DrugsJar|pick MetalDetector";

        /// <summary>
        /// The first use is on Bolt2, which the detector test plays by hand before running the rest
        /// of this script from the first "|".
        /// </summary>
        private const string Level3Bolts = "use Level3MetalDetector Bolt2|wait 2|use Level3MetalDetector Bolt1|wait 2|use Level3MetalDetector Bolt3|wait 2";

        private const string Level3End = @"use Level3Bolts CoverHoles|pick Screwdriver|use Level3Screwdriver CoverScrews|pick CameraBattery|use Level3CameraBattery Camera
            |pick FlashDrive|use Level3FlashDrive CameraSlot|wait 2|pick CameraFlashDrive|pick PhotoFrameBattery|use Level3PhotoFrameBattery PhotoFrame
            |put Level3FlashDriveFull PhotoFrameSlot|wait 1|tap PuzzleBox|wait 1";

        /// <summary>The save that completing the levels before, the level choice and the difficulty choice write; then the level.</summary>
        private static void Open(GameLevelId id, params GameLevelId[] complete)
        {
            // Marks each listed earlier level complete, both its state and its flag, unlocks the
            // target, sets normal difficulty and resets progress with ChangeDifficulty. It then
            // loads the scene named by the level's Level value.
            Load("Logo");
            foreach (var before in complete)
            {
                GameLevelDictionary.GetGameLevelData(before).LevelState = GameLevelState.Complete;
                GameLevelDictionary.GetGameLevelData(before).IsComplete = true;
            }
            GameLevelDictionary.UnlockGameLevel(id);
            GameLevelsSavesConfig.SetLevelDifficulty(id, GameLevelsDifficulty.normal);
            GameLevelDictionary.GetGameLevelData(id).ChangeDifficulty();
            Load(GameLevelDictionary.GetGameLevelData(id).Level.ToString());
        }

        /// <summary>Runs the host commands; "pick X" taps and waits for the pick-up, "use PART X" opens the panel and drags the part onto X ("put" with the panel open).</summary>
        private static void Play(string script)
        {
            // For example "use Level2Lamp AquariumLampSocket" becomes "tap InventoryButton", "wait
            // 1", "drag Level2Lamp(Clone) AquariumLampSocket", "wait 1". "put" leaves out the
            // first two because the panel is already open.
            foreach (var line in script.Split('|').Select(a => a.Trim().Split(' ')))
            {
                if (line[0] == "pick")
                {
                    // A pick always waits 3 units so the pick-up can reach the inventory before
                    // the next step.
                    Run("tap " + line[1]);
                    Run("wait 3");
                }
                else if (line[0] == "use" || line[0] == "put")
                {
                    if (line[0] == "use")
                    {
                        Run("tap InventoryButton");
                        Run("wait 1");
                    }
                    // Only the first two words after the keyword are read; the part name gets
                    // "(Clone)" added to match the inventory copy.
                    Run("drag " + line[1] + "(Clone) " + line[2]);
                    Run("wait 1");
                }
                else
                {
                    // Other lines are joined back together unchanged, so coordinates such as "7.8
                    // 0" reach drag as written.
                    Run(string.Join(" ", line));
                }
            }
        }

        private static QuestObjectState State(string index) => Find<AbstractQuestObject>(index).State;

        [Fact]
        public void J11_Level2PlaysFromTheAquariumToTheMetalDetectorAndCompletes()
        {
            Open(GameLevelId.GameLevel2, GameLevelId.GameLevel1);
            Play(Level2);
            Assert.Equal(QuestObjectState.Complete, State("211.FishFooding"));

            // Loading the scene again restores it from the save: the aquarium look is at Condition
            // 2 and the aquarium state quest is still open.
            Load("GameLevel2");
            Assert.Equal(2, Find<GameLevel2AddObjectAquarium>("AquariumLook").Condition);
            Assert.Equal(QuestObjectState.Active, State("212.AquariumState"));
            Play(Level2End);
            // Finishing the level turns off the chest's tap object, sets the level to complete and
            // makes the level 2 achievement ready to receive.
            Assert.False(Find<TapSceneObject>("Chest").IsActive);
            var data = GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel2);
            Assert.Equal(GameLevelState.Complete, data.LevelState);
            Assert.True(data.IsComplete);
            Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameLevel2Complete).IsReadyToRecive);

            Run("wait 20");
            Assert.Equal("MenuChooseLevelAndroid", Scene);
            // Completing level 2 opens level 3 in the Start state.
            Assert.Equal(GameLevelState.Start, GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel3).LevelState);
        }

        [Fact]
        public void J12_Level3PlaysFromTheDvdToThePuzzleAndTheChip()
        {
            Open(GameLevelId.GameLevel3, GameLevelId.GameLevel1, GameLevelId.GameLevel2);
            Play(Level3);
            Play(Level3Bolts);
            Play(Level3End);
            // These three swipes clear the puzzle; the puzzle test shows that partial swipes leave
            // it unsolved.
            Run("swipe 660 540 660 900");
            Run("swipe 960 540 1500 540");
            Run("swipe 1260 540 1800 200");
            Run("wait 1");
            Play("pick Chip");
            Assert.Equal(GameLevelState.Complete, GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel3).LevelState);
            Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameLevel3Complete).IsReadyToRecive);

            Run("wait 20");
            Assert.Equal("MenuChooseLevelAndroid", Scene);
        }

        [Fact]
        public void Level2_AquariumCompletesOnlyWhenItsStepsAreDone()
        {
            Open(GameLevelId.GameLevel2, GameLevelId.GameLevel1);
            // Tapping the aquarium before its steps are done leaves the aquarium state active.
            Play("wait 11|tap Aquarium|wait 2");
            Assert.Equal(QuestObjectState.Active, State("212.AquariumState"));
            // Cutting at the first "pick" drops only the opening "wait 11", which has already run,
            // and replays every aquarium step before the aquarium is tapped again.
            Play(Level2.Substring(Level2.IndexOf("pick")) + "|tap Aquarium|wait 1");
            Assert.Equal(QuestObjectState.Complete, State("212.AquariumState"));
        }

        [Fact]
        public void Level3_DetectorZonesByDistance_LaterBoltsAddToTheCount()
        {
            Open(GameLevelId.GameLevel3, GameLevelId.GameLevel1, GameLevelId.GameLevel2);
            Play(Level3 + "|tap InventoryButton|wait 1");
            var detector = Find<MetalDetectorInstrument>("Level3MetalDetector(Clone)");
            var animator = detector.GetComponent<Animator>();
            var audio = detector.GetComponent<AudioSource>();
            // The detector is pressed where it shows on screen and then dragged to points measured
            // from Bolt1 without being released.
            Engine.PointerPress(GameHost.ScreenPoint(detector.gameObject));
            GameHost.Frames(2);
            // Each tuple is a vertical offset from Bolt1, whether a bolt is detected, the animator
            // speed and the sound pitch. At -3.2 the detector sees it at speed 1 and pitch 1, at
            // -2.5 speed 3 and pitch 1.5, at -0.5 speed 3 and pitch 3, and at -4.5 it is out of
            // range while the speed stays 3 and the pitch is not checked.
            foreach (var (dy, detected, speed, pitch) in new[] { (-3.2f, true, 1f, 1f), (-2.5f, true, 3f, 1.5f), (-0.5f, true, 3f, 3f), (-4.5f, false, 3f, 0f) })
            {
                var bolt = Find<Transform>("Bolt1").position;
                Engine.PointerMove(UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(bolt.x, bolt.y + dy, 0)));
                GameHost.Frames(2);
                Assert.Equal(detected, animator.GetBool("BoltDetected"));
                Assert.Equal(detected, audio.isPlaying);
                Assert.Equal(speed, animator.speed);
                if (detected) Assert.Equal(pitch, audio.pitch);
            }
            Engine.PointerRelease();
            GameHost.Frames(10);

            var count = Find<GameLevel3AddObjectBolts>("BoltsCount");
            // The first bolt found creates the Level3Bolts item with the counter still at 0.
            Play("drag Level3MetalDetector(Clone) Bolt2|wait 3");
            Assert.Equal(0, count.Condition);
            Assert.True(InventoryManager.Instance.IsExistsInInventory(InventoryObjectType.Level3Bolts));
            // The rest of the bolts script starts at the wait after Bolt2. The two later finds
            // raise the counter to 2, leave one inventory entry with three visible bolts, and keep
            // the placing quest active.
            Play(Level3Bolts.Substring(Level3Bolts.IndexOf("|") + 1));
            Assert.Equal(2, count.Condition);
            Assert.Equal(1, InventoryManager.Instance.InventoryCount);
            Assert.Equal(3, Find<BoltsInstrument>("Level3Bolts(Clone)").GetComponentsInChildren<Renderer>().Count(a => a.enabled));
            Assert.Equal(QuestObjectState.Active, State("318.BoltsPlaced"));
        }

        [Fact]
        public void Level3_TheMemoFruitGrowsAtTheRoomsOriginAfterTheRoomScrolled()
        {
            Open(GameLevelId.GameLevel3, GameLevelId.GameLevel1, GameLevelId.GameLevel2);
            // The script is cut just before the TV remote is used so the remote can first be
            // dragged to a world point that scrolls the room.
            var tv = Level3.IndexOf("use Level3TVRemote");
            Play(Level3.Substring(0, tv) + "tap InventoryButton|wait 1|drag Level3TVRemote(Clone) 7.8 0|wait 1|put Level3TVRemote TV|wait 0.5");
            Assert.NotEqual(0, Find<Transform>("Room").position.x);
            // Even with the room moved away from x 0, the memo fruit sits at its parent's origin.
            Assert.Equal(Vector3.zero, Find<Transform>("MemoBigFruit").localPosition);
        }

        [Fact]
        public void Level3_PuzzleCompletesOnlyWhenEveryPieceIsGone()
        {
            Open(GameLevelId.GameLevel3, GameLevelId.GameLevel1, GameLevelId.GameLevel2);
            Play(Level3 + "|" + Level3Bolts + "|" + Level3End);
            Run("swipe 660 540 660 900");
            // The second swipe is only 60 pixels long, so a piece stays and the puzzle quest
            // remains active until the last two full swipes.
            Run("swipe 960 540 960 600");
            Run("wait 1");
            Assert.True(Find<GameLevel3Puzzle>("PuzzlePiece1").gameObject.activeSelf);
            Assert.Equal(QuestObjectState.Active, State("329.Puzzle"));
            Run("swipe 960 540 1500 540");
            Run("swipe 1260 540 1800 200");
            Run("wait 1");
            Assert.Equal(QuestObjectState.Complete, State("329.Puzzle"));
            Assert.Equal(QuestObjectState.Active, State("330.PickUpChip"));
        }
    }
}
