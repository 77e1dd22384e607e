/*
 * Editor-creatable database asset for TriggerID entries, with all behaviour inherited from
 * BaseDatabase.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Triggers")]
public class TriggerDatabase : BaseDatabase<TriggerDatabase, TriggerID>
{
}
