/// <summary>
/// Filter of the inventory and upgrade grids; the sort tabs follow this order.
/// </summary>
public enum EquipmentSortType {
    All,
    Head,
    Body,
    Melee,
    Ranged,
}
