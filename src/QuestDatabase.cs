/*
 * Editor-creatable database asset for QuestID entries, with all behaviour inherited from
 * BaseDatabase.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Quests")]
public class QuestDatabase : BaseDatabase<QuestDatabase, QuestID>
{
}
