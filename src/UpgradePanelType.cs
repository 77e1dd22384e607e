/// <summary>
/// Which merchant the upgrade panel opens for.
/// </summary>
public enum UpgradePanelType {
    ArcaneUniversity,
    Hottdoggo,
    KitKat,
}
