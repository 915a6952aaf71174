/*
 * Ids of breakable items; each scene item is matched to its configured breaking by this id.
 */
namespace Com.GameWFF
{
    public enum WorkForFixikBreakingId
    {
        BallSystem,
        Carousel,
        Casket,
        CommodeDoor,
        FlashLight,
        Hamster,
        LightSwitcher,
        ClockArrow,
        Fan,
        Piranhas,
        Conveyor,
        CactusBall,
        Hatch
    }
}
