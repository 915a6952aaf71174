/*
 * Static table of the six game levels, built once when the class is first used. It offers lookup
 * by GameLevelId, plus helpers that unlock one level or fully reset all of them. Progress lives in
 * each GameLevelData's PlayerPrefs keys, so these entries carry only defaults, comics and unlock
 * prices.
 */
using Com.Comics;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com
{
    public class GameLevelDictionary
    {
        /// <summary>
        /// Only the first entry starts unlocked. The three WFF entries use StartWffComics as both
        /// their start and end comics.
        /// </summary>
        private static List<GameLevelData> _levelsData = new List<GameLevelData>()
        { 
            new GameLevelData(GameLevelId.GameWFF1, LevelId.GameLevel1WFF, ComicsType.StartWffComics, 
                ComicsType.StartWffComics, GameLevelState.Start, 0), 
             new GameLevelData(GameLevelId.GameWFF2, LevelId.GameLevel2WFF, ComicsType.StartWffComics, 
                ComicsType.StartWffComics, GameLevelState.Locked, 500),
              new GameLevelData(GameLevelId.GameWFF3, LevelId.GameLevel3WFF, ComicsType.StartWffComics, 
                ComicsType.StartWffComics, GameLevelState.Locked, 2000),
            new GameLevelData(GameLevelId.GameLevel1, LevelId.GameLevel1, ComicsType.StartGameLevel1Comics, 
                ComicsType.EndGameLevel1Comics, GameLevelState.Locked, 5000), 
             new GameLevelData(GameLevelId.GameLevel2, LevelId.GameLevel2, ComicsType.StartGameLevel2Comics, 
                ComicsType.EndGameLevel2Comics, GameLevelState.Locked, 0), 
              new GameLevelData(GameLevelId.GameLevel3, LevelId.GameLevel3, ComicsType.StartGameLevel3Comics, 
                ComicsType.EndGameLevel3Comics, GameLevelState.Locked, 0), 
        };

        public static GameLevelData GetGameLevelData(GameLevelId levelId)
        {
            GameLevelData resultLevelData = _levelsData.FirstOrDefault(a => a.LevelId == levelId);

            if (resultLevelData != null)
            { 
                return resultLevelData;
            }
            else
            {
                // An unknown id is logged as an exception rather than thrown, and the caller
                // receives null.
                Debug.LogException(new Exception("Not found game level data for LevelId = " + levelId));
                return null;
            }
        }

        public static void UnlockGameLevel(GameLevelId levelId)
        {
            // The id must be registered: for an unknown id the lookup returns null, and reading
            // LevelState then throws NullReferenceException.
            var levelData = GetGameLevelData(levelId);
            // Only Locked moves to Start, so unlocking a level that is already in progress keeps
            // its state.
            if (levelData.LevelState == GameLevelState.Locked)
                levelData.LevelState = GameLevelState.Start;
        }

        public static void ResetGameLevels()
        {
            _levelsData.ForEach(a => a.FullReset());
        }
    }
}
