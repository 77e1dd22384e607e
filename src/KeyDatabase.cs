/*
 * Editor-creatable database asset for KeyID entries, with all behaviour inherited from
 * BaseDatabase.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Keys")]
public class KeyDatabase : BaseDatabase<KeyDatabase, KeyID>
{
}
