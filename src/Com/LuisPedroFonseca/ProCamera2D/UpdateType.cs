/*
 * Three update choices; LateUpdate is 0, so it is the default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum UpdateType
    {
        LateUpdate = 0,
        FixedUpdate = 1,
        ManualUpdate = 2
    }
}
