/*
 * A database asset for EquipmentItemData entries. All of its behaviour comes from the generic
 * BaseDatabase.
 */
using UnityEngine;

namespace CatQuest.Data
{
	[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Equipments")]
	public class EquipmentDatabase : BaseDatabase<EquipmentDatabase, EquipmentItemData>
	{
	}
}
