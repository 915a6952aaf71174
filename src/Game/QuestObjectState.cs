/*
 * States of a quest object, stored in the level save; Unactive is the default.
 */
namespace Com.Game
{
    public enum QuestObjectState
    {
        Unactive,
        Active,
        Complete
    }
}
