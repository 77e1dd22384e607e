/// <summary>
/// Whether an objective fires when a trigger is entered or exited.
/// </summary>
public enum TriggerActivationEnum {
    Enter,
    Exit,
}
