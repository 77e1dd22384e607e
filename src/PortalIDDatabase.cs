/*
 * Editor-creatable database asset for PortalID entries, with all behaviour inherited from
 * BaseDatabase.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/PortalIDs")]
public class PortalIDDatabase : BaseDatabase<PortalIDDatabase, PortalID>
{
}
