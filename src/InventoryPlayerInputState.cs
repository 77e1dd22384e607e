/// <summary>
/// Per-player selection state for the inventory.
/// </summary>
public class InventoryPlayerInputState
{
	//The current index that the user has selected
	public int selectionIndex;
}
