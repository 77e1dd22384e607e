/*
 * Base asset type for database entries; each entry carries a string Guid field.
 */
using UnityEngine;

public class BaseDatabaseEntry : ScriptableObject
{
	public string Guid;
}
