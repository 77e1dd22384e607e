/*
 * Horizontal or vertical; explicit numbers keep stored values stable if reordered.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionFXDirection
    {
        Horizontal = 0,
        Vertical = 1
    }
}
