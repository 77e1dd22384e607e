/// <summary>
/// Gives each World component a fixed slot from 0 to 3. componentNames and componentTypes are
/// listed in that same order, and TotalComponents (4) sets how many slots the context allocates, so
/// all of them must change together.
/// </summary>
public static class WorldComponentsLookup {

    public const int CloudFaderManager = 0;
    public const int MinimapFaderManager = 1;
    public const int SunrayFader = 2;
    public const int Water = 3;

    public const int TotalComponents = 4;

    public static readonly string[] componentNames = {
        "CloudFaderManager",
        "MinimapFaderManager",
        "SunrayFader",
        "Water"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(CloudFaderManagerComponent),
        typeof(MinimapFaderManagerComponent),
        typeof(SunrayFaderComponent),
        typeof(WaterComponent)
    };
}
