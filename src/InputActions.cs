/// <summary>
/// Input action ids raised by clicks on upgrade-panel buttons.
/// </summary>
public static class InputActions {
    public const int ClickUIUpgrade = RewiredConsts.Action.ClickUIUpgrade;
    public const int ClickUIExit = RewiredConsts.Action.ClickUIExit;
}
