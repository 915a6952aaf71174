/*
 * Game levels; each name is also the file name of that level's save in the cache folder.
 */
namespace Com
{
    public enum GameLevelId
    {
        GameWFF1,
        GameWFF2,
        GameWFF3,
        GameLevel1,
        GameLevel2,
        GameLevel3
    }
}
