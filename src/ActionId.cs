/// <summary>
/// Rewired action id read by the controller-select screen.
/// </summary>
public enum ActionId {
    SubmitUI = RewiredConsts.Action.UISubmit,
}
