/// <summary>
/// Supplies cached matchers for Config entities. Each property builds an all-of matcher over one
/// component index on first read, attaches the component names, and keeps it in a static field for
/// later reads. The AllOf and AnyOf helpers forward to Entitas to compose new matchers that are not
/// cached. ConfigContext passes these properties to GetGroup to find its singleton entities.
/// </summary>
public sealed class ConfigMatcher {
    /// <summary>
    /// Stays null until CameraPreset is first read; afterwards it holds the one shared instance.
    /// </summary>
    static Entitas.IMatcher<ConfigEntity> _matcherCameraPreset;

    public static Entitas.IMatcher<ConfigEntity> CameraPreset {
        get {
            if (_matcherCameraPreset == null) {
                // The cast to the concrete Matcher class is needed because componentNames is set
                // on the class, not on the IMatcher interface.
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.CameraPreset);
                // With names attached, the matcher's text shows component names instead of bare
                // indices such as 0.
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherCameraPreset = matcher;
            }

            // Every read returns the same instance, so repeated GetGroup calls receive an equal
            // matcher.
            return _matcherCameraPreset;
        }
    }

    static Entitas.IMatcher<ConfigEntity> _matcherDevice;

    /// <summary>
    /// Same lazy caching, over the Device index.
    /// </summary>
    public static Entitas.IMatcher<ConfigEntity> Device {
        get {
            if (_matcherDevice == null) {
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.Device);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherDevice = matcher;
            }

            return _matcherDevice;
        }
    }

    static Entitas.IMatcher<ConfigEntity> _matcherGameConfig;

    /// <summary>
    /// Same lazy caching, over the GameConfig index.
    /// </summary>
    public static Entitas.IMatcher<ConfigEntity> GameConfig {
        get {
            if (_matcherGameConfig == null) {
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.GameConfig);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherGameConfig = matcher;
            }

            return _matcherGameConfig;
        }
    }

    static Entitas.IMatcher<ConfigEntity> _matcherGraphicsSettings;

    /// <summary>
    /// Same lazy caching, over the GraphicsSettings index.
    /// </summary>
    public static Entitas.IMatcher<ConfigEntity> GraphicsSettings {
        get {
            if (_matcherGraphicsSettings == null) {
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.GraphicsSettings);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherGraphicsSettings = matcher;
            }

            return _matcherGraphicsSettings;
        }
    }

    static Entitas.IMatcher<ConfigEntity> _matcherPlatform;

    /// <summary>
    /// Same lazy caching, over the Platform index.
    /// </summary>
    public static Entitas.IMatcher<ConfigEntity> Platform {
        get {
            if (_matcherPlatform == null) {
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.Platform);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherPlatform = matcher;
            }

            return _matcherPlatform;
        }
    }

    static Entitas.IMatcher<ConfigEntity> _matcherRestartMewGame;

    /// <summary>
    /// Same lazy caching, over the RestartMewGame index.
    /// </summary>
    public static Entitas.IMatcher<ConfigEntity> RestartMewGame {
        get {
            if (_matcherRestartMewGame == null) {
                var matcher = (Entitas.Matcher<ConfigEntity>)Entitas.Matcher<ConfigEntity>.AllOf(ConfigComponentsLookup.RestartMewGame);
                matcher.componentNames = ConfigComponentsLookup.componentNames;
                _matcherRestartMewGame = matcher;
            }

            return _matcherRestartMewGame;
        }
    }

    /// <summary>
    /// Builds a new matcher on each call; the returned interface can be chained with AnyOf or
    /// NoneOf before use.
    /// </summary>
    public static Entitas.IAllOfMatcher<ConfigEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<ConfigEntity>.AllOf(indices);
    }

    /// <summary>
    /// Merges the indices of the given matchers into one all-of matcher.
    /// </summary>
    public static Entitas.IAllOfMatcher<ConfigEntity> AllOf(params Entitas.IMatcher<ConfigEntity>[] matchers) {
        return Entitas.Matcher<ConfigEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities that have at least one of the listed indices.
    /// </summary>
    public static Entitas.IAnyOfMatcher<ConfigEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<ConfigEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<ConfigEntity> AnyOf(params Entitas.IMatcher<ConfigEntity>[] matchers) {
        return Entitas.Matcher<ConfigEntity>.AnyOf(matchers);
    }
}
