/*
 * Builds Entitas matchers for the Input context. Each slot gets a property that creates an all-of
 * matcher for that one index on first read. The property attaches the shared name array and caches
 * the matcher in a static field, so later reads return the same instance. The AllOf and AnyOf
 * helpers at the end forward to Matcher<InputEntity> for combinations; their results are neither
 * cached nor given names here.
 */
using Entitas;

public sealed class InputMatcher {
    /// <summary>
    /// Null until ActiveInputSystem is first read; afterwards it holds the one shared matcher for
    /// index 0.
    /// </summary>
    static IMatcher<InputEntity> _matcherActiveInputSystem;

    public static IMatcher<InputEntity> ActiveInputSystem {
        get {
            // Builds the matcher only on the first read, when the cache field is still null.
            if (_matcherActiveInputSystem == null) {
                // The result is cast to the concrete Matcher<InputEntity> so its componentNames
                // can be assigned.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.ActiveInputSystem);
                // With names attached, the matcher's text form shows ActiveInputSystem rather than
                // the bare index 0.
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherActiveInputSystem = matcher;
            }

            // Every read after the first returns this same cached instance.
            return _matcherActiveInputSystem;
        }
    }

    /// <summary>
    /// Cache for the matcher on index 1, filled on first access like the others.
    /// </summary>
    static IMatcher<InputEntity> _matcherAnyInputSystemTypeListener;

    public static IMatcher<InputEntity> AnyInputSystemTypeListener {
        get {
            if (_matcherAnyInputSystemTypeListener == null) {
                // Matches any entity that holds a listener list in slot 1, whether that list is
                // empty or not.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.AnyInputSystemTypeListener);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherAnyInputSystemTypeListener = matcher;
            }

            return _matcherAnyInputSystemTypeListener;
        }
    }

    static IMatcher<InputEntity> _matcherCursor;

    public static IMatcher<InputEntity> Cursor {
        get {
            // Matches entities holding slot 2, whatever their enabled flag is; filtering on the
            // flag is left to the code using the group.
            if (_matcherCursor == null) {
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.Cursor);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherCursor = matcher;
            }

            return _matcherCursor;
        }
    }

    static IMatcher<InputEntity> _matcherInputAction;

    public static IMatcher<InputEntity> InputAction {
        get {
            if (_matcherInputAction == null) {
                // Matches on the presence of slot 3 only, not on any particular actionId value.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputAction);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputAction = matcher;
            }

            return _matcherInputAction;
        }
    }

    static IMatcher<InputEntity> _matcherInputActionData;

    public static IMatcher<InputEntity> InputActionData {
        get {
            if (_matcherInputActionData == null) {
                // Index 4 holds the Rewired event data; this matcher tests only that the slot is
                // filled.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputActionData);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputActionData = matcher;
            }

            return _matcherInputActionData;
        }
    }

    static IMatcher<InputEntity> _matcherInputAxis;

    public static IMatcher<InputEntity> InputAxis {
        get {
            if (_matcherInputAxis == null) {
                // Index 5. An entity with x and y both 0 still matches, because only presence is
                // checked.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputAxis);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputAxis = matcher;
            }

            return _matcherInputAxis;
        }
    }

    static IMatcher<InputEntity> _matcherInputMoveTarget;

    public static IMatcher<InputEntity> InputMoveTarget {
        get {
            if (_matcherInputMoveTarget == null) {
                // Index 6 matches even when the stored Transform reference is null, since only the
                // slot is tested.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputMoveTarget);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputMoveTarget = matcher;
            }

            return _matcherInputMoveTarget;
        }
    }

    static IMatcher<InputEntity> _matcherInputPlayerId;

    public static IMatcher<InputEntity> InputPlayerId {
        get {
            if (_matcherInputPlayerId == null) {
                // Index 7. For entities of one particular player, callers still compare
                // inputPlayerId.value themselves.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputPlayerId);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputPlayerId = matcher;
            }

            return _matcherInputPlayerId;
        }
    }

    static IMatcher<InputEntity> _matcherInputSelectedGameEntity;

    public static IMatcher<InputEntity> InputSelectedGameEntity {
        get {
            if (_matcherInputSelectedGameEntity == null) {
                // Index 8, the slot that links an input entity to a GameEntity.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputSelectedGameEntity);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputSelectedGameEntity = matcher;
            }

            return _matcherInputSelectedGameEntity;
        }
    }

    static IMatcher<InputEntity> _matcherInputStateCommand;

    public static IMatcher<InputEntity> InputStateCommand {
        get {
            if (_matcherInputStateCommand == null) {
                // Index 9 holds the command paired with a state; index 10 below is a different
                // slot.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStateCommand);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputStateCommand = matcher;
            }

            return _matcherInputStateCommand;
        }
    }

    static IMatcher<InputEntity> _matcherInputState;

    public static IMatcher<InputEntity> InputState {
        get {
            if (_matcherInputState == null) {
                // Index 10. Entities holding only an InputStateCommand do not match this matcher.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputState);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputState = matcher;
            }

            return _matcherInputState;
        }
    }

    static IMatcher<InputEntity> _matcherInputStateListener;

    public static IMatcher<InputEntity> InputStateListener {
        get {
            if (_matcherInputStateListener == null) {
                // Index 11, the per-entity list of IInputStateListener instances.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputStateListener);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputStateListener = matcher;
            }

            return _matcherInputStateListener;
        }
    }

    static IMatcher<InputEntity> _matcherInputSystem;

    public static IMatcher<InputEntity> InputSystem {
        get {
            if (_matcherInputSystem == null) {
                // Index 12, holding the console and touch values together.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputSystem);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputSystem = matcher;
            }

            return _matcherInputSystem;
        }
    }

    static IMatcher<InputEntity> _matcherInputSystemType;

    public static IMatcher<InputEntity> InputSystemType {
        get {
            if (_matcherInputSystemType == null) {
                // Index 13. Same pattern: created once, named, cached.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.InputSystemType);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherInputSystemType = matcher;
            }

            return _matcherInputSystemType;
        }
    }

    static IMatcher<InputEntity> _matcherTouchKitBridge;

    public static IMatcher<InputEntity> TouchKitBridge {
        get {
            if (_matcherTouchKitBridge == null) {
                // Index 14, the last slot, one below TotalComponents.
                var matcher = (Matcher<InputEntity>)Matcher<InputEntity>.AllOf(InputComponentsLookup.TouchKitBridge);
                matcher.componentNames = InputComponentsLookup.componentNames;
                _matcherTouchKitBridge = matcher;
            }

            return _matcherTouchKitBridge;
        }
    }

    /// <summary>
    /// Builds a new matcher for entities holding every listed index. For example,
    /// AllOf(InputComponentsLookup.InputAxis, InputComponentsLookup.InputPlayerId) requires slots 5
    /// and 7 both present.
    /// </summary>
    public static IAllOfMatcher<InputEntity> AllOf(params int[] indices) {
        return Matcher<InputEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines the indices of the given matchers, such as InputMatcher.Cursor and
    /// InputMatcher.InputAxis, into one all-of matcher.
    /// </summary>
    public static IAllOfMatcher<InputEntity> AllOf(params IMatcher<InputEntity>[] matchers) {
        return Matcher<InputEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities holding at least one listed index. For example, AnyOf(2, 6) accepts an
    /// entity that has only a Cursor.
    /// </summary>
    public static IAnyOfMatcher<InputEntity> AnyOf(params int[] indices) {
        return Matcher<InputEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Same as above, but the indices are taken from the given matchers instead of raw integers.
    /// </summary>
    public static IAnyOfMatcher<InputEntity> AnyOf(params IMatcher<InputEntity>[] matchers) {
        return Matcher<InputEntity>.AnyOf(matchers);
    }
}
