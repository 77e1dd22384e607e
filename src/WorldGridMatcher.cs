/// <summary>
/// Builds matchers that select WorldGrid entities. The AllOf and AnyOf helpers pass their arguments
/// to Entitas.Matcher for combined conditions, and each component slot has a static property
/// returning an AllOf matcher for that one index. A property creates its matcher on the first read,
/// keeps it in a static field and returns the same instance afterwards. The literal indices 0 to 10
/// match WorldGridEntity's slots. Names from WorldGridComponentsLookup are attached so a matcher
/// shows component names instead of numbers.
/// </summary>
public sealed class WorldGridMatcher {

    /// <summary>
    /// Matches entities holding every listed index; for example AllOf(3, 4) selects entities with
    /// both CQ1Grid and GridLayer.
    /// </summary>
    public static Entitas.IAllOfMatcher<WorldGridEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<WorldGridEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, such as the properties below, into one that needs all of them.
    /// </summary>
    public static Entitas.IAllOfMatcher<WorldGridEntity> AllOf(params Entitas.IMatcher<WorldGridEntity>[] matchers) {
        return Entitas.Matcher<WorldGridEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities holding at least one listed index; for example AnyOf(7, 8) selects entities
    /// marked either to be activated or to be deactivated.
    /// </summary>
    public static Entitas.IAnyOfMatcher<WorldGridEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<WorldGridEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Combines matchers into one that needs any of them.
    /// </summary>
    public static Entitas.IAnyOfMatcher<WorldGridEntity> AnyOf(params Entitas.IMatcher<WorldGridEntity>[] matchers) {
        return Entitas.Matcher<WorldGridEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Cache for Active; it stays null until the first read.
    /// </summary>
    static Entitas.IMatcher<WorldGridEntity> _matcherActive;

    public static Entitas.IMatcher<WorldGridEntity> Active {
        get {
            if (_matcherActive == null) {
                // Index 0 is the Active flag. The cast to the concrete Matcher is what exposes the
                // settable componentNames.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(0);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherActive = matcher;
            }

            return _matcherActive;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherCQ1GameEntityWrapperPool;

    public static Entitas.IMatcher<WorldGridEntity> CQ1GameEntityWrapperPool {
        get {
            if (_matcherCQ1GameEntityWrapperPool == null) {
                // Index 1, the CQ1GameEntityWrapperPool slot.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(1);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherCQ1GameEntityWrapperPool = matcher;
            }

            return _matcherCQ1GameEntityWrapperPool;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherCQ1GridCommand;

    public static Entitas.IMatcher<WorldGridEntity> CQ1GridCommand {
        get {
            if (_matcherCQ1GridCommand == null) {
                // Index 2, the CQ1GridCommand slot.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(2);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherCQ1GridCommand = matcher;
            }

            return _matcherCQ1GridCommand;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherCQ1Grid;

    public static Entitas.IMatcher<WorldGridEntity> CQ1Grid {
        get {
            if (_matcherCQ1Grid == null) {
                // Index 3, the CQ1Grid slot holding the WorldGrid.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(3);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherCQ1Grid = matcher;
            }

            return _matcherCQ1Grid;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherGridLayer;

    public static Entitas.IMatcher<WorldGridEntity> GridLayer {
        get {
            if (_matcherGridLayer == null) {
                // Index 4, the int GridLayer slot.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(4);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherGridLayer = matcher;
            }

            return _matcherGridLayer;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherPopGridStateCommand;

    public static Entitas.IMatcher<WorldGridEntity> PopGridStateCommand {
        get {
            if (_matcherPopGridStateCommand == null) {
                // Index 5, the PopGridStateCommand flag.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(5);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherPopGridStateCommand = matcher;
            }

            return _matcherPopGridStateCommand;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherPushGridStateCommand;

    public static Entitas.IMatcher<WorldGridEntity> PushGridStateCommand {
        get {
            if (_matcherPushGridStateCommand == null) {
                // Index 6, the PushGridStateCommand flag.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(6);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherPushGridStateCommand = matcher;
            }

            return _matcherPushGridStateCommand;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherToBeActivated;

    public static Entitas.IMatcher<WorldGridEntity> ToBeActivated {
        get {
            if (_matcherToBeActivated == null) {
                // Index 7, the ToBeActivated flag.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(7);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherToBeActivated = matcher;
            }

            return _matcherToBeActivated;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherToBeDeactivated;

    public static Entitas.IMatcher<WorldGridEntity> ToBeDeactivated {
        get {
            if (_matcherToBeDeactivated == null) {
                // Index 8, the ToBeDeactivated flag.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(8);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherToBeDeactivated = matcher;
            }

            return _matcherToBeDeactivated;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherWorldGridActiveListener;

    public static Entitas.IMatcher<WorldGridEntity> WorldGridActiveListener {
        get {
            if (_matcherWorldGridActiveListener == null) {
                // Index 9, the listener list; it matches an entity only while the component
                // exists, so removing the last listener with the default flag drops the entity
                // from this matcher's groups.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(9);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherWorldGridActiveListener = matcher;
            }

            return _matcherWorldGridActiveListener;
        }
    }
    static Entitas.IMatcher<WorldGridEntity> _matcherWorldGridActivePosition;

    public static Entitas.IMatcher<WorldGridEntity> WorldGridActivePosition {
        get {
            if (_matcherWorldGridActivePosition == null) {
                // Index 10, the Vector3 position slot and the highest index in use.
                var matcher = (Entitas.Matcher<WorldGridEntity>)Entitas.Matcher<WorldGridEntity>.AllOf(10);
                matcher.componentNames = WorldGridComponentsLookup.componentNames;
                _matcherWorldGridActivePosition = matcher;
            }

            return _matcherWorldGridActivePosition;
        }
    }
}
