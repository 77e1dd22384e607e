/// <summary>
/// Change to the inventory.
/// </summary>
public enum InventoryCommand {
    Add,
    Remove,
    Upgrade,
    UnequipItem,
    UnequipSpell,
}
