/// <summary>
/// Payload of KeyCommandComponent; no value is named by the code.
/// </summary>
public enum KeyCommand {
}
