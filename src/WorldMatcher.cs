/// <summary>
/// Builds the same kind of cached one-component matchers for World entities, but takes indices from
/// WorldComponentsLookup constants rather than literals, so they follow any renumbering there.
/// WorldContext passes these properties to GetGroup for its four singleton accessors. Each property
/// returns one stored instance, so every lookup uses the same matcher.
/// </summary>
public sealed class WorldMatcher {

    /// <summary>
    /// Matches World entities holding every listed lookup index.
    /// </summary>
    public static Entitas.IAllOfMatcher<WorldEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<WorldEntity>.AllOf(indices);
    }

    public static Entitas.IAllOfMatcher<WorldEntity> AllOf(params Entitas.IMatcher<WorldEntity>[] matchers) {
        return Entitas.Matcher<WorldEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches World entities holding at least one listed lookup index.
    /// </summary>
    public static Entitas.IAnyOfMatcher<WorldEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<WorldEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<WorldEntity> AnyOf(params Entitas.IMatcher<WorldEntity>[] matchers) {
        return Entitas.Matcher<WorldEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Cache for CloudFaderManager; it stays null until the first read.
    /// </summary>
    static Entitas.IMatcher<WorldEntity> _matcherCloudFaderManager;

    public static Entitas.IMatcher<WorldEntity> CloudFaderManager {
        get {
            if (_matcherCloudFaderManager == null) {
                // Selects any entity that has CloudFaderManager, whatever else it carries.
                // Attaching componentNames lets the matcher show the component by name.
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.CloudFaderManager);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherCloudFaderManager = matcher;
            }

            return _matcherCloudFaderManager;
        }
    }
    static Entitas.IMatcher<WorldEntity> _matcherMinimapFaderManager;

    public static Entitas.IMatcher<WorldEntity> MinimapFaderManager {
        get {
            if (_matcherMinimapFaderManager == null) {
                // The MinimapFaderManager matcher, built the same way from lookup index 1.
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.MinimapFaderManager);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherMinimapFaderManager = matcher;
            }

            return _matcherMinimapFaderManager;
        }
    }
    static Entitas.IMatcher<WorldEntity> _matcherSunrayFader;

    public static Entitas.IMatcher<WorldEntity> SunrayFader {
        get {
            if (_matcherSunrayFader == null) {
                // The SunrayFader matcher, from lookup index 2.
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.SunrayFader);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherSunrayFader = matcher;
            }

            return _matcherSunrayFader;
        }
    }
    static Entitas.IMatcher<WorldEntity> _matcherWater;

    public static Entitas.IMatcher<WorldEntity> Water {
        get {
            if (_matcherWater == null) {
                // The Water matcher, from lookup index 3.
                var matcher = (Entitas.Matcher<WorldEntity>)Entitas.Matcher<WorldEntity>.AllOf(WorldComponentsLookup.Water);
                matcher.componentNames = WorldComponentsLookup.componentNames;
                _matcherWater = matcher;
            }

            return _matcherWater;
        }
    }
}
