/*
 * Editor-creatable database asset for SpellData entries, with all behaviour inherited from
 * BaseDatabase.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Spells")]
public class SpellDatabase : BaseDatabase<SpellDatabase, SpellData>
{
}
