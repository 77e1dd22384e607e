/*
 * Maps each Input component to a fixed integer slot. The entity accessors, matchers and context
 * use the parallel name and type arrays below to describe components by that slot.
 */
using Entitas;

public static class InputComponentsLookup {
    /// <summary>
    /// Each constant is the slot passed to GetComponent, HasComponent and the matchers. Its value
    /// must equal the position of the same component in both arrays below.
    /// </summary>
    public const int ActiveInputSystem = 0;
    public const int AnyInputSystemTypeListener = 1;
    public const int Cursor = 2;
    public const int InputAction = 3;
    public const int InputActionData = 4;
    public const int InputAxis = 5;
    public const int InputMoveTarget = 6;
    public const int InputPlayerId = 7;
    public const int InputSelectedGameEntity = 8;
    public const int InputStateCommand = 9;
    public const int InputState = 10;
    public const int InputStateListener = 11;
    public const int InputSystem = 12;
    public const int InputSystemType = 13;
    public const int TouchKitBridge = 14;

    /// <summary>
    /// Equals the number of slots above, 15, so valid indices run from 0 to 14.
    /// </summary>
    public const int TotalComponents = 15;

    /// <summary>
    /// Entry i names the component at slot i. Matchers attach this array so they print names
    /// instead of bare numbers.
    /// </summary>
    public static readonly string[] componentNames = {
        "ActiveInputSystem",
        "AnyInputSystemTypeListener",
        "Cursor",
        "InputAction",
        "InputActionData",
        "InputAxis",
        "InputMoveTarget",
        "InputPlayerId",
        "InputSelectedGameEntity",
        "InputStateCommand",
        "InputState",
        "InputStateListener",
        "InputSystem",
        "InputSystemType",
        "TouchKitBridge"
    };

    /// <summary>
    /// Entry i is the component type stored at slot i, kept in the same order as the names above.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(ActiveInputSystemComponent),
        typeof(AnyInputSystemTypeListenerComponent),
        typeof(CursorComponent),
        typeof(InputActionComponent),
        typeof(InputActionDataComponent),
        typeof(InputAxisComponent),
        typeof(InputMoveTargetComponent),
        typeof(InputPlayerIdComponent),
        typeof(InputSelectedGameEntityComponent),
        typeof(InputStateCommandComponent),
        typeof(InputStateComponent),
        typeof(InputStateListenerComponent),
        typeof(InputSystemComponent),
        typeof(InputSystemTypeComponent),
        typeof(TouchKitBridgeComponent)
    };
}
