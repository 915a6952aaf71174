/*
 * Repair step types; instrument steps of one type share a single scene part.
 */
namespace Com.GameWFF
{
    public enum WorkForFixikBreakingInnerStepType
    {
        Screwdriver,
        Wrench,
        Hammer,
        Battery,
        Bulb,
        Gear,
        Spring,
        Wire
    }
}
