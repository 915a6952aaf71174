/*
 * Achievement identifiers; each name also builds PlayerPrefs keys, resource paths and localization
 * keys.
 */
namespace Com
{
    public enum AchievementId
    {
        ReactorConnected,
        GameLevel1Complete,
        GameLevel2Complete,
        GameLevel3Complete,
        GameLevelSpeedRun,
        FixikRank1,
        FixikRank2,
        FixikRank3,
        FixikRank4
    }
}
