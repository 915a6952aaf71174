/*
 * Drives the main menu end to end: each test loads a scene, sends text commands through Run or
 * Output, and asserts on scene names, found objects, audio sources and logged output. Playing and
 * Popup read live engine state, so each assert sees what is active at that moment. Some tests
 * depend on settings that outlive a Load within the same test, such as the music switch, so their
 * steps must keep their order.
 */
using System;
using System.IO;
using System.Linq;
using Com;
using Com.Sounds.New;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class MainMenuTests : World
    {

        /// <summary>
        /// Searches every active object's audio sources for one that is playing a clip with this
        /// name, returning null when none is. Assert.Null on it therefore means the clip stopped,
        /// while volume checks need the clip still playing.
        /// </summary>
        private static AudioSource Playing(string clip)
            => Engine.ActiveObjects().SelectMany(g => g.GetComponents<AudioSource>()).FirstOrDefault(a => a.isPlaying && a.clip.name == clip);

        /// <summary>
        /// Name of the active popup window, or null when none is open. Unity names instantiated
        /// prefabs with a "(Clone)" suffix, so the asserts below include it.
        /// </summary>
        private static string Popup => CommonPopupsManager.ActivePopupWindow == null ? null : CommonPopupsManager.ActivePopupWindow.name;

        [Fact]
        public void J2_MenuAnimatesPopupsOpenAndCloseAndPlayOpensTheLevelChoice()
        {
            // The logo scene moves on to MenuMain by itself. After the later wait, the water
            // bank's y must have left zero, which shows the menu's idle animation is running.
            Load("Logo");
            Run("wait 4");
            Assert.Equal("MenuMain", Scene);
            Run("wait 8");
            Assert.NotEqual(0f, Find<Transform>("Bank0Water").localPosition.y);

            Run("tap SettingsButton");
            Run("wait 1");
            Assert.Equal("PopupSettings(Clone)", Popup);
            Run("tap SettingsCloseButton");
            // Closing is animated, so this wait is longer than the one after opening, and only
            // after it is the popup gone.
            Run("wait 1.5");
            Assert.Null(Popup);

            Run("tap AuthorsButton");
            Run("wait 1");
            // The authors site button must write a url line to the output for the studio site.
            Assert.Contains("[url] https://studio.example/", Output("tap AuthorsSiteButton"));
            Run("tap AuthorsCloseButton");
            Run("wait 1.5");
            Run("tap AnotherAppsButton");
            Run("wait 1");
            Assert.Equal("PopupAnotherApps(Clone)", Popup);
            Run("tap AnotherAppsCloseButton");
            Run("wait 1.5");
            Assert.Null(Popup);

            // Right after the tap the scene is still MenuMain and the left door's x is already
            // past -10. The level choice scene loads only after the longer wait.
            Run("tap PlayButton");
            Run("wait 0.5");
            Assert.Equal("MenuMain", Scene);
            Assert.True(Find<Transform>("LeftDoor").localPosition.x > -10f);
            Run("wait 1");
            Assert.Equal("MenuChooseLevelAndroid", Scene);
        }

        [Fact]
        public void J25_MusicSwitchedOffStaysOffAfterARestart()
        {
            Load("Logo");
            // The trailing newline pins the plain entry, so a " (silent)" suffix here would fail
            // the check.
            Assert.Contains("[sound] Music.Menu\n", Output("wait 4"));
            Run("tap SettingsButton");
            Run("wait 1");
            // Switching music off keeps the menu track playing at volume 0 instead of stopping it,
            // because Playing must still find it.
            Run("tap MusicSwitch");
            Assert.Null(GameObject.Find("MusicOn"));
            Assert.Equal(0f, Playing("Music.Menu").volume);
            Run("tap SettingsCloseButton");
            Run("wait 1.5");

            // A second Load of the logo scene acts as a restart. The music-off choice must survive
            // it, so the track starts silent, the music indicator stays missing and the sound one
            // stays on.
            Load("Logo");
            Assert.Contains("[sound] Music.Menu (silent)", Output("wait 4"));
            Run("tap SettingsButton");
            Run("wait 1");
            Assert.Null(GameObject.Find("MusicOn"));
            Assert.NotNull(GameObject.Find("SoundOn"));
            Run("tap MusicSwitch");
            Assert.Equal(1f, Playing("Music.Menu").volume);
        }

        [Fact]
        public void J25_SoundsStopByKeyOrTagAndCallBackOnlyAtTheirEnd()
        {
            Load("MenuMain");
            int ended = 0;
            // Each sound gets a tag and an end callback. Stopping by tag must not fire the
            // callback, so once the tap sound ends by itself the count is 1, not 2.
            SoundItemManager.PlaySound("DefaultTap", "taps", () => ended++);
            SoundItemManager.PlaySound("Com.BoltReceived", "bolts", () => ended++);
            SoundItemManager.StopSound(SoundItemManager.SoundStopType.tag, "bolts");
            Assert.Null(Playing("Com.BoltReceived"));
            Assert.NotNull(Playing("DefaultTap"));
            Run("wait 1.5");
            Assert.Equal(1, ended);

            // Stopping by key uses the sound id. Playing an unknown id must not throw and must not
            // register an item.
            SoundItemManager.StopSound(SoundItemManager.SoundStopType.key, "Music.Menu");
            Assert.Null(Playing("Music.Menu"));
            SoundItemManager.PlaySound("No.Such.Sound");
            Assert.False(SoundItemManager.IsExistsSoundItem("No.Such.Sound"));
        }

        [Fact]
        public void J25_SoundGroupSwitchesMuteOnlyItsOwnGroup()
        {
            Load("MenuMain");
            Run("tap SettingsButton");
            Run("wait 1");
            Run("tap SoundSwitch");
            // Effects and music are separate groups. Muting sounds logs the tap as silent while
            // the menu music stays at volume 1, and a second tap on the switch restores plain
            // playback.
            Assert.Contains("[sound] DefaultTap (silent)", Output(() => SoundItemManager.PlaySound("DefaultTap")));
            Assert.Equal(1f, Playing("Music.Menu").volume);
            Run("tap SoundSwitch");
            Assert.Contains("[sound] DefaultTap\n", Output(() => SoundItemManager.PlaySound("DefaultTap")));
        }

        [Fact]
        public void J25_EveryConfiguredSoundHasItsClip()
        {
            // Reads the sound config straight from resources and requires every entry's id to load
            // a clip, independent of any scene.
            var config = Newtonsoft.Json.JsonConvert.DeserializeObject<SoundItem[]>(((TextAsset)Resources.Load("Sounds/Config")).text);
            Assert.All(config, a => Assert.NotNull(SoundItemSerialization.LoadSoundItem(a.SoundId).Clip));
        }

        [Fact]
        public void J28_LabelsAndPopupsTakeTheirTextsFromTheLanguageTable()
        {
            Load("MenuMain");
            // The label must match the language table, and the next assert pins the English text
            // itself.
            Assert.Equal(LanguageManager.Instance.GetTextValue("MainMenu.Play"), Find<tk2dTextMesh>("PlayButtonLabel").text);
            Assert.Equal("Play", Find<tk2dTextMesh>("PlayButtonLabel").text);
            Run("tap AuthorsButton");
            Assert.Equal("Authors", Find<tk2dTextMesh>("AuthorsTitle").text);
            Assert.Equal("Our website", Find<tk2dTextMesh>("AuthorsSiteButtonLabel").text);
        }

        [Fact]
        public void J28_EveryAchievementHasATitleAndDescription()
        {
            foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
            {
                // A lookup that returns its own key counts as missing, so every achievement id
                // needs both a Title and a Description entry.
                Assert.NotEqual("Achievements." + id + ".Title", LanguageManager.Instance.GetTextValue("Achievements." + id + ".Title"));
                Assert.NotEqual("Achievements." + id + ".Description", LanguageManager.Instance.GetTextValue("Achievements." + id + ".Description"));
            }
        }

        [Fact]
        public void J29_TheScreenRatioPicksTheLayout()
        {
            // Screen size is set on the host and outlives the test, so the finally block puts back
            // 1920x1080 for the tests that follow.
            try
            {
                Load("MenuMain");
                Assert.Equal(new Vector3(1.1f, 1.3f, 0), Find<Transform>("QuestTitle").localPosition);
                // At 1024x768 (ratio 1.33) the device becomes iPad, and the reloaded menu moves
                // QuestTitle from (1.1, 1.3, 0) to (0, 2, 0).
                Run("set screen 1024 768");
                SceneManager.LoadScene("MenuMain");
                Assert.Equal(ScreenResolutionController.DeviceResolution.iPad, ScreenResolutionController.Device);
                Assert.Equal(new Vector3(0, 2, 0), Find<Transform>("QuestTitle").localPosition);

                // The device changes without a reload. 960x640 (1.5) and 1340x1000 (1.34) both
                // give iPhone, while 1510x1000 (1.51) gives iPhoneWide. So the wide limit lies
                // between 1.5 and 1.51, and iPad needs a ratio below 1.34.
                Run("set screen 960 640");
                Assert.Equal(ScreenResolutionController.DeviceResolution.iPhone, ScreenResolutionController.Device);
                Run("set screen 1340 1000");
                Assert.Equal(ScreenResolutionController.DeviceResolution.iPhone, ScreenResolutionController.Device);
                Run("set screen 1510 1000");
                Assert.Equal(ScreenResolutionController.DeviceResolution.iPhoneWide, ScreenResolutionController.Device);
            }
            finally
            {
                Run("set screen 1920 1080");
            }
        }
    }
}
