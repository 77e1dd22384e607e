using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Inventory item record held by the game state's inventory components.
    /// </summary>
    public class ItemData : ScriptableObject
    {
    }
}
