namespace Gardaro.Framework
{
    /// <summary>
    /// Logger of the studio framework; the game logs through Debug and only names this class.
    /// </summary>
    public static class Logger
    {
    }
}
