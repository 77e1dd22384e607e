/*
 * Editor-creatable database asset for SceneData entries, with all behaviour inherited from
 * BaseDatabase.
 */
using CatQuest.Data;
using UnityEngine;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Scenes")]
public class SceneDatabase : BaseDatabase<SceneDatabase, SceneData> { }
