/*
 * Two-state mode; Disable is 0, so it is the enum's default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerRailsMode
    {
        Disable = 0,
        Enable = 1
    }
}
