namespace Gardaro.NativePlugins
{
    /// <summary>
    /// Platform game services (achievements, leaderboards) held by NativePluginsRegistry.
    /// </summary>
    public class GameServices
    {
    }
}
