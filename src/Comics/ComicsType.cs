/*
 * Each name is the PlayerPrefs key prefix of that comics' shown flag.
 */
namespace Com.Comics
{
    public enum ComicsType
    {
        StartWffComics,
        StartGameLevel1Comics,
        EndGameLevel1Comics,
        StartGameLevel2Comics,
        EndGameLevel2Comics,
        StartGameLevel3Comics,
        EndGameLevel3Comics
    }
}
