namespace Com.Game.Level2
{
    using Com.Game.Quest;

    /// <summary>
    /// Game level 2 lamp to aquarium.
    /// </summary>
    public class GameLevel2LampToAquarium : UsePanelPartQuestObject
    {
        
    }
}
