/// <summary>
/// Inventory screen tabs, in the order of the tab list.
/// </summary>
public enum InventoryTabType {
    Equipments,
    Spells,
    RoyalArts,
    Map,
    Options,
}
