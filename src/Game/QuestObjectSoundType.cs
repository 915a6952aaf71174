/*
 * Three sound slots of a quest object; onStart is the default value.
 */
namespace Com.Game
{
    public enum QuestObjectSoundType
    {
        onStart,
        onComplete,
        onComplete2
    }
}
