/// <summary>
/// Payload of CQ1GridCommandComponent; no value is named by the code.
/// </summary>
public enum CQ1GridCommand {
}
