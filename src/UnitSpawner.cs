/*
 * Scene component that registers itself as a quest spawner or unit spawner entity on Start and
 * supplies spawn settings, random spawn points, and kill and clear events. Unit, UnitCount and
 * LevelFactor choose between the override and the normal value the first time each is read, then
 * keep that choice; null and MinValue mark a value not yet computed. Overrides apply only in the
 * Mew game mode with the RufferEnemies flag set, and only where they are enabled. The spawn area
 * type decides how GetRandomPointInSpawnArea offsets the spawner's position.
 */
using UnityEngine;
using Sigtrap.Relays;
using Entitas;
using CatQuest.Data;

public class UnitSpawner : MonoBehaviour
{
	public bool isQuestSpawner;
	public UnitData unit;
	public int level;
	[Tooltip("This value is multiplied by the player's level, and the result will be used if it is greater than level.")]
	public float levelOverride;
	public int count;
	public float respawnTime;
	public bool respawn = true;
	public SpawnAreaType spawnAreaType;
	public Collider2D spawnArea;

	// Mew Game
	UnitData cachedUnit;
	[Header("[ Mew Game - Ruffer Enemies ]")]
	[SerializeField] bool enableOverrides;
	[SerializeField] bool enableOverrideUnit;
	[SerializeField] UnitData overrideUnit;
	[SerializeField] bool enableOverrideCount;
	[SerializeField] int overrideCount;
	/// <summary>
	/// int.MinValue marks the count as not computed yet, and float.MinValue below does the same for
	/// the level factor.
	/// </summary>
	int cachedUnitCount = int.MinValue;
	float cachedLevelFactor = float.MinValue;

	public UnitData Unit
	{
		get
		{
			// The choice is fixed at first read; later changes to the game mode or flags do not
			// alter it.
			if(cachedUnit == null)
			{
				if(Contexts.sharedInstance.gameState.isMewGame &&
					Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.RufferEnemies) &&
					enableOverrides &&
					enableOverrideUnit)
				{
					cachedUnit = overrideUnit;
				}
				else
				{
					cachedUnit = unit;
				}
			}
			return cachedUnit;
		}
	}
	public int UnitCount
	{
		get
		{
			if(cachedUnitCount == int.MinValue)
			{
				if(Contexts.sharedInstance.gameState.isMewGame &&
					Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.RufferEnemies) &&
					enableOverrides &&
					enableOverrideCount)
				{
					cachedUnitCount = overrideCount;
				}
				else
				{
					cachedUnitCount = count;
				}
			}
			return cachedUnitCount;
		}
	}
	public float LevelFactor
	{
		get
		{
			if(cachedLevelFactor == float.MinValue)
			{
				if(Contexts.sharedInstance.gameState.isMewGame &&
					Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.RufferEnemies))
				{
					// Example: with amplifyLevel set to 1.5 the factor is 1.5 in this mode, and 1
					// otherwise.
					cachedLevelFactor = Contexts.sharedInstance.config.gameConfig.value.mewGameSettings.amplifyLevel;
				}
				else
				{
					cachedLevelFactor = 1;
				}
			}
			return cachedLevelFactor;
		}
	}

	// =======================
	// Lifecycle
	// =======================
	void Start() {
		if (isQuestSpawner) {
			Contexts.sharedInstance.game.CreateQuestSpawner(this);
		} else {
			Contexts.sharedInstance.game.CreateUnitSpawner(this);
		}
	}

	// =======================
	// Spawning
	// =======================
	void UpdateSpawnArea()
	{
		// Hides the old collider from the inspector and from scene saving rather than removing it,
		// then drops the reference.
		if (spawnArea != null)
		{
			spawnArea.hideFlags |= HideFlags.HideAndDontSave | HideFlags.HideInInspector;
			spawnArea = null;
		}
		
		switch(spawnAreaType)
		{
			case SpawnAreaType.Point:
			{
				spawnArea = null;
				break;
			}
			case SpawnAreaType.Circle:
			{
				// Adds a fresh collider each time, so any earlier one stays on the GameObject,
				// hidden.
				spawnArea = gameObject.AddComponent<CircleCollider2D>();
				spawnArea.isTrigger = true;
				break;
			}
			case SpawnAreaType.Box:
			{
				spawnArea = gameObject.AddComponent<BoxCollider2D>();
				spawnArea.isTrigger = true;
				break;
			}
		}
	}

	/// <summary>
	/// Returns the spawner position for Point, a point within the circle's radius for Circle, or a
	/// point within the box's size centred on the position for Box; spawnArea must hold the
	/// collider type that matches spawnAreaType. Example: a box of size 4 by 2 gives x offsets from
	/// -2 to 2 and y offsets from -1 to 1, ignoring the collider's own offset.
	/// </summary>
	public Vector3 GetRandomPointInSpawnArea()
	{
		Vector3 retVal = transform.position;

		switch(spawnAreaType)
		{
			case SpawnAreaType.Circle: 
			{
				CircleCollider2D circle = spawnArea as CircleCollider2D;
				Vector2 rnd2 = Random.insideUnitCircle * circle.radius;
				retVal.x += rnd2.x;
				retVal.y += rnd2.y;
				break;
			}
			case SpawnAreaType.Box:
			{
				BoxCollider2D box = spawnArea as BoxCollider2D;
				float rndX = (Random.value - 0.5f) * box.size.x;
				float rndY = (Random.value - 0.5f) * box.size.y;
				retVal.x += rndX;
				retVal.y += rndY;
				break;
			}
		}

		return retVal;
	}

	// =======================
	// Events
	// =======================
	public Relay<UnitSpawner> OnMonsterKilled = new Relay<UnitSpawner>();
	public Relay<UnitSpawner> OnSpawnerCleared = new Relay<UnitSpawner>();

	public void MonsterKilled() {
		OnMonsterKilled.Dispatch(this);
	}

	public void SpawnerCleared() {
		OnSpawnerCleared.Dispatch(this);
	}

	// =======================
	// Other
	// =======================
	bool CanRespawn() {
		// Quest spawners never respawn, whatever the respawn setting.
		return !isQuestSpawner && respawn;
	}

	public enum SpawnAreaType
	{
		Point,
		Circle,
		Box,
	}
}
