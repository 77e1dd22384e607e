/// <summary>
/// Tab of the upgrade shop.
/// </summary>
public enum TabType {
    Weapon,
    Armor,
    Spell,
}
