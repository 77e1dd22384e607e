/*
 * Circle or rectangle; CIRCLE is 0, so it is the default value.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerShape
    {
        CIRCLE = 0,
        RECTANGLE = 1
    }
}
