/*
 * Names two states that a panel part can take.
 */
namespace Com
{
    public enum PanelPartState
    {
        endDragUse,
        awayFromPanel
    }
}
