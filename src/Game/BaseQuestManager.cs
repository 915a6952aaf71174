/*
 * Runs a quest level scene. Awake registers the static Instance and loads the level data and save
 * config for GameLevelId, and Start loads the serialized scene state and plays a random music
 * track. While a popup is open or an object is being picked up, the world camera, the GUI camera
 * and room scrolling are switched off and LockState is set. Static helpers reach the guide, the
 * tutor hand and the scroller through Instance. CompleteQuest marks the level done, and
 * ShowCommics closes popups and loads the end comics on the next popup hide.
 */
using UnityEngine;
using System;
using Com.Game.Serialization;
using Com.Comics;
using System.Collections.Generic;
using Com.Popups.Tips;

namespace Com.Game
{
    public class BaseQuestManager : MonoBehaviour
    {
        /// <summary>
        /// Raised by SetLighting; SceneObjectLightingChanger listens to it.
        /// </summary>
        public static event Action<BaseQuestManager.LightingSide> OnLightingChange;

        /// <summary>
        /// Set in Awake and cleared in OnDisable; the static helpers below use it without a null
        /// check.
        /// </summary>
        public static BaseQuestManager Instance = null;

        public static bool IsScrollActive
        {
            get
            {
                return RoomScrollableArea.IsActive;
            }
        }

        public GameLevelsDifficulty CurrentDifficulty
        {
            get
            {
                return _savesConfig.CurrentDifficulty;
            }
        }

        public static bool LockState;

        /// <summary>
        /// Popup shows and pick-up starts lock the game, and their hides and ends unlock it. Locks
        /// are not counted, so with two popups open the first hide already unlocks.
        /// </summary>
        protected virtual void OnEnable()
        {
            GamePopupsManager.OnShow += LockGame;
            GamePopupsManager.OnHide += UnlockGame;
            CommonPopupsManager.OnShow += LockGame;
            CommonPopupsManager.OnHide += UnlockGame;
            PickUpObject.OnStartPickUp += LockGame;
            PickUpObject.OnEndPickUp += UnlockGame;
            TipsManager.OnUseTip += ShowTip;
        }

        /// <summary>
        /// Clears Instance so the static helpers do not reach a disabled manager.
        /// </summary>
        protected virtual void OnDisable()
        {
            GamePopupsManager.OnShow -= LockGame;
            GamePopupsManager.OnHide -= UnlockGame;
            CommonPopupsManager.OnShow -= LockGame;
            CommonPopupsManager.OnHide -= UnlockGame;
            PickUpObject.OnStartPickUp -= LockGame;
            PickUpObject.OnEndPickUp -= UnlockGame;
            TipsManager.OnUseTip -= ShowTip;
            Instance = null;
        }

        [SerializeField]
        public GameLevelId GameLevelId;

        [SerializeField]
        private GameQuestCamera _gameWorldCamera;

        [SerializeField]
        private tk2dUICamera _guiCamera;

        [SerializeField]
        private RoomScrollableArea _scrollableArea;

        [SerializeField]
        private QuestGuidManager _questGuidManager;

        [SerializeField]
        private QuestTipsController _tipsController;

        [SerializeField]
        private TutorHandContoller _tutorHandController;

        public GameLevelData _levelData;

        /// <summary>
        /// Per-level start time, kept in PlayerPrefs as DateTime text. A missing or unparsable
        /// value reads as one day ago, so such a level never counts as a speed run in
        /// CompleteQuest.
        /// </summary>
        public DateTime CurrentLevelStartedTime
        {
            get
            {
                DateTime result;
                if (DateTime.TryParse(PlayerPrefs.GetString(string.Format("{0}_START_TIME", _levelData.LevelId.ToString()), string.Empty), out result))
                {
                    return result;
                }

                return DateTime.Now.AddDays(-1f);
            }
            set
            {
                PlayerPrefs.SetString(string.Format("{0}_START_TIME", _levelData.LevelId.ToString()), value.ToString());
            }
        }

        /// <summary>
        /// Static guard so ShowCommics starts the end sequence only once; Awake resets it for each
        /// loaded level.
        /// </summary>
        private static bool _isEnded;

        private GameLevelSavesConfig _savesConfig;

        private void Awake()
        {
            // Instance is set in Awake so it is ready before any Start calls the static helpers.
            Instance = this;
            _isEnded = false;
            _levelData = GameLevelDictionary.GetGameLevelData(GameLevelId);
            _savesConfig = GameLevelsSavesConfig.GetLevelSavesConfig(GameLevelId);
        }

        private void Start()
        {
            GameSceneSerializationController.Instance.Load();
            SoundItemManager.PlaySound(new List<string>{"Music.GameLevel.1", "Music.GameLevel.2", "Music.GameLevel.3", "Music.GameLevel.4"}.GetRandomItem(), string.Empty, null);
        }

        private void LockGame()
        {
            _gameWorldCamera.IsActive = false;
            _guiCamera.enabled = false;
            // The property setter also enables or disables the tk2d scrollable area.
            RoomScrollableArea.IsActive = false;
            LockState = true;
        }

        private void UnlockGame()
        {
            _gameWorldCamera.IsActive = true;
            _guiCamera.enabled = true;
            RoomScrollableArea.IsActive = true;
            LockState = false;
        }

        public static void SetScrollState(bool state)
        {
            RoomScrollableArea.IsActive = state;
        }

        public static void WorldSetPosition(float posX)
        {
            RoomScrollableArea.WorldSetPosition(posX);
        }

        public static void WorldSetPosition(float posX, float time, bool onCompleteState)
        {
            RoomScrollableArea.WorldSetPosition(posX, time, onCompleteState);
        }
        
        /// <summary>
        /// The guide helpers below all go through Instance and throw a NullReferenceException when
        /// no manager is enabled.
        /// </summary>
        public static void ShowGiudPhrase(AbstractQuestObject questObject)
        {
            Instance._questGuidManager.ShowGuidPhrase(questObject);
        }

        public static void ClearGiud()
        {
            Instance._questGuidManager.ClearGuidPhrase();
        }

        public static void RepeatGuidRiddle()
        {
            Instance._questGuidManager.ShowRiddle();
        }

        public static void ShowFaultActionMessage(string key)
        {
            Instance._questGuidManager.ShowFaultActionMessage(key);
        }

        public static void ShowTip()
        {
            Instance._questGuidManager.ShowTip();
        }

        public static AbstractQuestObject GetCurrentGuidObject()
        {
            return Instance._questGuidManager.CurrentGuidObject;
        }

        public static void ShowTutorHand(Transform handWp)
        {
            Instance._tutorHandController.Show(handWp);
        }

        public static void SetLighting(BaseQuestManager.LightingSide side)
        {
            if (OnLightingChange != null)
            {
                OnLightingChange(side);
            }
        }

        /// <summary>
        /// Example: a level started 4.5 minutes ago gives 4.5 &lt; 5 and awards the speed-run
        /// achievement; one started 6 minutes ago does not.
        /// </summary>
        public static void CompleteQuest()
        {
            Instance._levelData.LevelState = GameLevelState.Complete;
            Instance._levelData.IsComplete = true;
           
            if(DateTime.Now.Subtract(Instance.CurrentLevelStartedTime).TotalMinutes < 5)
            {
                AchievementDictionary.AchiveAction(AchievementId.GameLevelSpeedRun);
            }
        }

        public static void ShowCommics()
        {
            // The guard stops repeat calls from adding LoadComics to OnHide more than once.
            if(_isEnded == false)
            {
                _isEnded = true;
                CommonPopupsManager.Close();
                // LoadComics is subscribed after Close and runs on the next OnHide that the popup
                // manager raises.
                CommonPopupsManager.OnHide += Instance.LoadComics;
            }
        }

        private void LoadComics()
        {
            // Unsubscribes itself first so later popup hides do not start another comics load.
            CommonPopupsManager.OnHide -= LoadComics;
            ComicsSceneManager.Comics = _levelData.EndLevelComics.Comics;
            ComicsSceneManager.LevelToLoadOnComicsEnd = LevelId.MenuChooseLevel;
            LevelChanger.Instance.StartLoadLevel(LevelId.Comics, true, false);
        }

        public enum LightingSide
        {
            left,
            right
        }
    }
}
