using Action = RewiredConsts.Action;

/// <summary>
/// UI navigation actions delivered to panels. Each number is the id of the matching Rewired UI
/// action, so a value cast to int can be fed back as an input action.
/// </summary>
public enum UIInputActions {
    Submit = Action.UISubmit,
    Cancel = Action.UICancel,
    Up = Action.UIUp,
    Down = Action.UIDown,
    Left = Action.UILeft,
    Right = Action.UIRight,
    Sort = Action.UISort,
    TopLeft = Action.UITopLeft,
    TopRight = Action.UITopRight,
    BottomLeft = Action.UIBottomLeft,
    BottomRight = Action.UIBottomRight,
    Spell1 = Action.UISpell1,
    Spell2 = Action.UISpell2,
    Spell3 = Action.UISpell3,
    Spell4 = Action.UISpell4,
    Swap = Action.UISwap,
    SwapCharacter = Action.UISwapCharacter,
    Exit = Action.UIExit,
}
