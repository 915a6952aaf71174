/*
 * Declares no members, so it behaves exactly as TapQuestObject.
 */
namespace Com.Game.Level1
{
    using Com.Plugins.Quest;

    using UnityEngine;

    public class QuestObjectSwitherBroken : TapQuestObject
    {
    }
}
