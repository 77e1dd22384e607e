/*
 * Four sides numbered 0 to 3 explicitly, so stored values survive reordering.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionFXSide
    {
        Left = 0,
        Right = 1,
        Up = 2,
        Down = 3
    }
}
