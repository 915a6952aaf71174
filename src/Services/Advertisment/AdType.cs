/*
 * Ad kinds that the ad service can show, hide or check.
 */
namespace Com.Services.Advertisment
{
    public enum AdType
    {
        None,
        Banner_top,
        Banner_bottom,
        Interstitial,
        Nonskipable,
        Rewarded,
        Skipable
    }
}
