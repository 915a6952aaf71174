/*
 * Phone steps numbered from 1; the default value 0 names no step.
 */
namespace Com.Game.Level1
{
    public enum PhoneState
    {
        Step1 = 1,
        Step2 = 2
    }
}
