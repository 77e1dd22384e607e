/// <summary>
/// Payload of AirshipCommandComponent; no value is named by the code.
/// </summary>
public enum AirshipCommand {
}
