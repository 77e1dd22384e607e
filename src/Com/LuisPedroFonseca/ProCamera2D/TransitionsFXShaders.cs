/*
 * Six options numbered 0 to 5; explicit numbers fix each stored value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionsFXShaders
    {
        Fade = 0,
        Circle = 1,
        Shutters = 2,
        Wipe = 3,
        Blinds = 4,
        Texture = 5
    }
}
