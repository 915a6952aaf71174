/*
 * Maps scene ids to Unity scene names through a fixed static table and looks them up in both
 * directions by linear search, taking the first match. CurrentLevel turns the loaded scene's name
 * into an id. A failed lookup logs an exception instead of throwing: lookup by id returns null,
 * and lookup by name falls back to Logo.
 */
using System.Collections.Generic;
using Com;
using UnityEngine;
using System.Linq;

namespace Com
{
    public class LevelData
    {
        public LevelId Level;
        public string LevelName;

        public LevelData(LevelId level, string levelName)
        {
            Level = level;
            LevelName = levelName;
        }
    }

    public class LevelsDictionary
    {
        /// <summary>
        /// FirstOrDefault returns the first entry that matches, so MenuChooseLevel resolves to the
        /// scene named "MenuChooseLevelAndroid" and not "MenuChooseLevel".
        /// </summary>
        private static readonly List<LevelData> _levels = new List<LevelData>
    {
      new LevelData( LevelId.Logo, "Logo" ),
      new LevelData( LevelId.MenuMain, "MenuMain" ),
      new LevelData( LevelId.MenuChooseLevel, "MenuChooseLevelAndroid" ),
      new LevelData( LevelId.Comics, "ComicsScene" ),
      new LevelData( LevelId.GameLevel1, "GameLevel1" ),
      new LevelData( LevelId.GameLevel2, "GameLevel2" ),
      new LevelData( LevelId.GameLevel3, "GameLevel3" ),
      new LevelData( LevelId.GameLevel1WFF, "GameLevel1WFF" ),
      new LevelData( LevelId.GameLevel2WFF, "GameLevel2WFF" ),
      new LevelData( LevelId.GameLevel3WFF, "GameLevel3WFF" ),
      new LevelData( LevelId.DeviceScene, "DeviceScene" )
    };

        public static LevelId CurrentLevel
        {
            get
            {
                // An unlisted scene name gives LevelId.Logo plus a logged exception, so callers
                // cannot tell this apart from really being on Logo.
                return GetLevelIdByName( Application.loadedLevelName );
            }
        }

        public static LevelData GetLevelDataById( LevelId level )
        {
            var result = _levels.FirstOrDefault( a => a.Level == level );
            if( result != null )
            {
                return result;
            }

            Debug.LogException( new System.Exception( "Not found level data for LevelId = " + level ) );
            // Callers must check for null, since a missing id is only logged.
            return null;
        }

        public static LevelId GetLevelIdByName( string levelName )
        {
            // Uses exact, case-sensitive string equality.
            LevelData findedLevel = _levels.FirstOrDefault( a => a.LevelName == levelName );
            if( findedLevel != null )
            {
                return findedLevel.Level;
            }
            
            Debug.LogException( new System.Exception( "Not found level with name = " + levelName ) );
            return LevelId.Logo;
        }
    }
}
