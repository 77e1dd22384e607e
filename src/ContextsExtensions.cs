/// <summary>
/// Look-ups through the entity indexes that Contexts.InitializeEntityIndices registers. A
/// primary index returns the one entity with the key, or null; an entity index returns the set
/// of entities with the key.
/// </summary>
public static class ContextsExtensions {

    /// <summary>
    /// Returns the framework entity indexed under this ExternalBehavior, or null when there is
    /// none. The cast requires the index registered under Contexts.BehaviorTreeControllerPool to be
    /// a primary index with this key type; any other index fails the cast.
    /// </summary>
    public static FrameworkEntity GetEntityWithBehaviorTreeControllerPool(this FrameworkContext context, BehaviorDesigner.Runtime.ExternalBehavior externalBehavior) {
        return ((Entitas.PrimaryEntityIndex<FrameworkEntity, BehaviorDesigner.Runtime.ExternalBehavior>)context.GetEntityIndex(Contexts.BehaviorTreeControllerPool)).GetEntity(externalBehavior);
    }

    /// <summary>
    /// Returns the one game-state entity per chest TriggerID, or null when no entity holds that ID.
    /// </summary>
    public static GameStateEntity GetEntityWithChestID(this GameStateContext context, CatQuest.Data.TriggerID value) {
        return ((Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.TriggerID>)context.GetEntityIndex(Contexts.ChestID)).GetEntity(value);
    }

    /// <summary>
    /// The returned set belongs to the index and changes as entities gain, lose or change the key.
    /// Copy it before changing GridState while looping over it. An unused layer yields an empty
    /// set, not null.
    /// </summary>
    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithGridState(this GameContext context, int layer) {
        return ((Entitas.EntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.GridState)).GetEntities(layer);
    }

    /// <summary>
    /// Returns the one game-state entity per KeyID, or null when absent.
    /// </summary>
    public static GameStateEntity GetEntityWithKeyID(this GameStateContext context, CatQuest.Data.KeyID value) {
        return ((Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.KeyID>)context.GetEntityIndex(Contexts.KeyID)).GetEntity(value);
    }

    /// <summary>
    /// Finds the entity for one PlayerCharacter value. EquipItemSystem uses this to reach the cat
    /// or dog it equips.
    /// </summary>
    public static GameEntity GetEntityWithPlayerCharacter(this GameContext context, PlayerCharacter value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, PlayerCharacter>)context.GetEntityIndex(Contexts.PlayerCharacter)).GetEntity(value);
    }

    /// <summary>
    /// Uses an integer key. A primary index holds a single entity per key, so each player ID may
    /// belong to only one entity.
    /// </summary>
    public static GameEntity GetEntityWithPlayerId(this GameContext context, int value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, int>)context.GetEntityIndex(Contexts.PlayerId)).GetEntity(value);
    }

    public static GameStateEntity GetEntityWithPortalID(this GameStateContext context, CatQuest.Data.PortalID value) {
        return ((Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.PortalID>)context.GetEntityIndex(Contexts.PortalID)).GetEntity(value);
    }

    /// <summary>
    /// Returns the one quest entity per QuestID, or null when the quest has no entity.
    /// </summary>
    public static QuestEntity GetEntityWithQuestID(this QuestContext context, CatQuest.Data.QuestID value) {
        return ((Entitas.PrimaryEntityIndex<QuestEntity, CatQuest.Data.QuestID>)context.GetEntityIndex(Contexts.QuestID)).GetEntity(value);
    }

    /// <summary>
    /// Returns every quest entity whose QuestParent key is questID. This is the index's live set,
    /// and it is empty for an unknown quest.
    /// </summary>
    public static System.Collections.Generic.HashSet<QuestEntity> GetEntitiesWithQuestParent(this QuestContext context, CatQuest.Data.QuestID questID) {
        return ((Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>)context.GetEntityIndex(Contexts.QuestParent)).GetEntities(questID);
    }

    /// <summary>
    /// The key is a string compared with the default comparer, so a match must be exact, including
    /// case.
    /// </summary>
    public static QuestEntity GetEntityWithQuestUnitFsmVariableName(this QuestContext context, string fsmVariableName) {
        return ((Entitas.PrimaryEntityIndex<QuestEntity, string>)context.GetEntityIndex(Contexts.QuestUnitFsmVariableName)).GetEntity(fsmVariableName);
    }

    /// <summary>
    /// Returns the live set of quest entities whose QuestUnitQuestID key is questID. Changing that
    /// key while iterating alters the set.
    /// </summary>
    public static System.Collections.Generic.HashSet<QuestEntity> GetEntitiesWithQuestUnitQuestID(this QuestContext context, CatQuest.Data.QuestID questID) {
        return ((Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>)context.GetEntityIndex(Contexts.QuestUnitQuestID)).GetEntities(questID);
    }

    /// <summary>
    /// Keyed by a GameEntity reference. Returns the combat entity indexed against target, or null.
    /// </summary>
    public static CombatEntity GetEntityWithSensedBy(this CombatContext context, GameEntity target) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>)context.GetEntityIndex(Contexts.SensedBy)).GetEntity(target);
    }

    /// <summary>
    /// Uses the same key type as GetEntityWithSensedBy but a separate index, so one game entity can
    /// be a key in both and map to different combat entities.
    /// </summary>
    public static CombatEntity GetEntityWithSensor(this CombatContext context, GameEntity source) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>)context.GetEntityIndex(Contexts.Sensor)).GetEntity(source);
    }

    public static GameEntity GetEntityWithSpawner(this GameContext context, UnitSpawner link) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, UnitSpawner>)context.GetEntityIndex(Contexts.Spawner)).GetEntity(link);
    }

    /// <summary>
    /// Returns all game entities whose SpawnerRef key is value, as a live set that is empty when
    /// none match.
    /// </summary>
    public static System.Collections.Generic.HashSet<GameEntity> GetEntitiesWithSpawnerRef(this GameContext context, GameEntity value) {
        return ((Entitas.EntityIndex<GameEntity, GameEntity>)context.GetEntityIndex(Contexts.SpawnerRef)).GetEntities(value);
    }

    /// <summary>
    /// Returns the combat entity indexed under target in the SpellStatusStack index, or null.
    /// </summary>
    public static CombatEntity GetEntityWithSpellStatusStack(this CombatContext context, GameEntity target) {
        return ((Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>)context.GetEntityIndex(Contexts.SpellStatusStack)).GetEntity(target);
    }

    public static GameEntity GetEntityWithTrigger(this GameContext context, GameTrigger value) {
        return ((Entitas.PrimaryEntityIndex<GameEntity, GameTrigger>)context.GetEntityIndex(Contexts.Trigger)).GetEntity(value);
    }
}
