/*
 * Names three axis pairs; explicit numbers fix each stored value, since Unity serializes enum
 * fields by number.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum MovementAxis
    {
        XY = 0,
        XZ = 1,
        YZ = 2
    }
}
