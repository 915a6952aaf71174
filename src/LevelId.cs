/*
 * Ids of the loadable scenes; LevelsDictionary maps each one to the scene name that LevelChanger
 * loads.
 */
namespace Com
{
    public enum LevelId
    {
        Logo,
        MenuMain,
        MenuChooseLevel,
        Comics,
        GameLevel1,
        GameLevel2,
        GameLevel3,
        GameLevel1WFF,
        GameLevel2WFF,
        GameLevel3WFF,
        DeviceScene
    }
}
