/// <summary>
/// Input action id raised by the inventory's center-camera button.
/// </summary>
public static class MGInputAction {
    public const int CenterUIInventoryCamera = RewiredConsts.Action.CenterUIInventoryCamera;
}
