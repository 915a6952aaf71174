/*
 * Save versions of a level; only one value is defined.
 */
namespace Com.Game.Serialization
{
    public enum GameLevelSavesVersion
    {
        SAVES_VERSION_1
    }
}
