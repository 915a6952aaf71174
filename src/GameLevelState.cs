/*
 * Four states a game level can be in; Locked is the default value.
 */
namespace Com
{
    public enum GameLevelState
    {
        Locked,
        Start,
        Continue,
        Complete
    }
}
