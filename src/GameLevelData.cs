/*
 * Holds one level's configuration and keeps its progress in PlayerPrefs, under keys made from
 * LevelId plus a suffix, so every getter reads storage and every setter writes it directly. The
 * constructor resolves both comics through ComicsDictionary and subscribes RefreshState to its
 * OnComicsShowed event. That handler moves an unlocked level to Continue once its start comics has
 * been shown. The reset methods clear the level's scene saves and both comics' shown flags and,
 * depending on the method, restore the Start state.
 */
using System;
using Com.Comics;
using Com.Game;
using UnityEngine;

namespace Com
{
    public class GameLevelData
    {
        public event Action OnChanged;

        private const string LevelStatePostfixPrefs = "_STATE";
        private const string LevelIsCompetePostfixPrefs = "_IS_COMPLETE";
        private const string LevelIsRewardPostfixPrefs = "_IS_REWARD_PRESENTATION";

        public GameLevelId LevelId; 
        public LevelId Level;

        public ComicsData StartLevelComics;
        public ComicsData EndLevelComics;

        public GameLevelState DefaultState;
        public int PriceToUnlock;

        private string LevelsStatePrefs
        {
            // For LevelId GameWFF1 the key is "GameWFF1_STATE". The other two keys differ only in
            // their suffix.
            get { return string.Format("{0}{1}", LevelId, LevelStatePostfixPrefs); }
        }

        public GameLevelState LevelState
        {
            // A level with no saved state reports the DefaultState given to the constructor.
            get { return (GameLevelState)PlayerPrefs.GetInt(LevelsStatePrefs, (int)DefaultState); }
            set
            {
                PlayerPrefs.SetInt(LevelsStatePrefs, (int)value);
                if (OnChanged != null)
                    OnChanged();
            }
        }

        private string IsCompletePrefs
        {
            get { return string.Format("{0}{1}", LevelId, LevelIsCompetePostfixPrefs); }
        }

        public bool IsComplete
        {
            get { return PlayerPrefs.GetInt(IsCompletePrefs, 0) == 0 ? false : true; }
            set
            {
                // The reward flag is raised only on a false-to-true change, so assigning true to a
                // level that is already complete does not present the reward again.
                if (!IsComplete && value)
                {
                    IsRewardPresentation = true;
                }
                PlayerPrefs.SetInt(IsCompletePrefs, value ? 1 : 0);
            }
        }

        private string IsRewardPresentationPrefs
        {
            get { return string.Format("{0}{1}", LevelId, LevelIsRewardPostfixPrefs); }
        }

        public bool IsRewardPresentation
        {
            get { return PlayerPrefs.GetInt(IsRewardPresentationPrefs, 0) ==0 ? false : true; }
            set
            {
                PlayerPrefs.SetInt(IsRewardPresentationPrefs, value ? 1 : 0);
            }
        }

        public GameLevelData(GameLevelId levelId, LevelId level, ComicsType startLevelComics, ComicsType endLevelComics, GameLevelState defaultState, int priceToUnlock)
        {
            LevelId = levelId;
            Level = level;
            StartLevelComics = ComicsDictionary.GetComicsDataByType(startLevelComics);
            EndLevelComics = ComicsDictionary.GetComicsDataByType(endLevelComics);
            DefaultState = defaultState;
            PriceToUnlock = priceToUnlock;

            ComicsDictionary.OnComicsShowed += RefreshState;
        }

        public void StartReplay()
        {
            KillSaves();
        }

        public void ChangeDifficulty()
        {
            KillSaves();
            LevelState = GameLevelState.Start;
        }

        public void FullReset()
        {
            // Locked levels are skipped entirely, so a full reset never unlocks a level.
            // IsComplete is cleared here, but IsRewardPresentation is not.
            if (LevelState != GameLevelState.Locked)
            {
                KillSaves();
                LevelState = GameLevelState.Start;
                IsComplete = false;
            }
        }

        private void KillSaves()
        {
            GameSceneSerializationController.ResetLevelByID(LevelId);
            StartLevelComics.IsShowed = false;
            EndLevelComics.IsShowed = false;
        }

        private void RefreshState(ComicsType comicsType)
        {
            if (comicsType == StartLevelComics.Comics && LevelState != GameLevelState.Locked)
            {
                LevelState = GameLevelState.Continue;
            }
        }
    }
}
