/*
 * Two level difficulties; ligth is the default value.
 */
namespace Com.Game.Serialization
{
    public enum GameLevelsDifficulty
    {
        ligth,
        normal
    }
}
