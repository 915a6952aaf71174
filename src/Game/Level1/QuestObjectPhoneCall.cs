namespace Com.Game.Level1
{
    /// <summary>
    /// Use-panel quest object with no behaviour of its own beyond its base class.
    /// </summary>
    public class QuestObjectPhoneCall : UsePanelPartQuestObject
    {

    }
}
