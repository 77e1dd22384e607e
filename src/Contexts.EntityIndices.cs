/*
 * Registers named entity indices on the shared contexts so that entities can be looked up by a
 * component value. Each index watches the group for one component and keys its entities by a field
 * of that component. Primary indices allow one entity per key; plain ones allow many.
 * InitializeEntityIndices runs from the Contexts constructor through its PostConstructor
 * attribute, after every context exists.
 */
using CatQuest;
public partial class Contexts {
    /// <summary>
    /// These constant names are the keys under which each index is registered and later fetched by
    /// name.
    /// </summary>
    public const string BehaviorTreeControllerPool = "BehaviorTreeControllerPool";
    public const string ChestID = "ChestID";
    public const string GridState = "GridState";
    public const string KeyID = "KeyID";
    public const string PlayerCharacter = "PlayerCharacter";
    public const string PlayerId = "PlayerId";
    public const string PortalID = "PortalID";
    public const string QuestID = "QuestID";
    public const string QuestParent = "QuestParent";
    public const string QuestUnitFsmVariableName = "QuestUnitFsmVariableName";
    public const string QuestUnitQuestID = "QuestUnitQuestID";
    public const string SensedBy = "SensedBy";
    public const string Sensor = "Sensor";
    public const string Spawner = "Spawner";
    public const string SpawnerRef = "SpawnerRef";
    public const string SpellStatusStack = "SpellStatusStack";
    public const string Trigger = "Trigger";
    static Contexts _sharedInstance;

    /// <summary>
    /// Creates a Contexts on first read; every later read returns that same instance until it is
    /// replaced.
    /// </summary>
    public static Contexts sharedInstance {
        get {
            if (_sharedInstance == null) {
                _sharedInstance = new Contexts();
            }

            return _sharedInstance;
        }
        // Setting null makes the next read build a fresh Contexts along with its indices.
        set { _sharedInstance = value; }
    }

    /// <summary>
    /// The attribute is how the Contexts constructor finds and calls this method by reflection.
    /// </summary>
    [Entitas.CodeGeneration.Attributes.PostConstructor]
    public void InitializeEntityIndices() {
        // A primary index keyed by the ExternalBehavior asset: adding a second pool entity for the
        // same asset throws.
        framework
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<FrameworkEntity, BehaviorDesigner.Runtime.ExternalBehavior>(BehaviorTreeControllerPool, framework.GetGroup(FrameworkMatcher.BehaviorTreeControllerPool), (e, c) => ((BehaviorTreeControllerPoolComponent)c).externalBehavior));

        gameState
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.TriggerID>(ChestID, gameState.GetGroup(GameStateMatcher.ChestID), (e, c) => ((ChestIDComponent)c).value));

        // A plain index keyed by the int layer, so many grid-state entities can share one layer.
        game
            .AddEntityIndex(new Entitas.EntityIndex<GameEntity, int>(GridState, game.GetGroup(GameMatcher.GridState), (e, c) => ((GridStateComponent)c).layer));

        gameState
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.KeyID>(KeyID, gameState.GetGroup(GameStateMatcher.KeyID), (e, c) => ((KeyIDComponent)c).value));

        // Exactly one game entity per PlayerCharacter value.
        game
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, PlayerCharacter>(PlayerCharacter, game.GetGroup(GameMatcher.PlayerCharacter), (e, c) => ((PlayerCharacterComponent)c).value));

        game
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, int>(PlayerId, game.GetGroup(GameMatcher.PlayerId), (e, c) => ((PlayerIdComponent)c).value));

        gameState
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<GameStateEntity, CatQuest.Data.PortalID>(PortalID, gameState.GetGroup(GameStateMatcher.PortalID), (e, c) => ((PortalIDComponent)c).value));

        quest
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, CatQuest.Data.QuestID>(QuestID, quest.GetGroup(QuestMatcher.QuestID), (e, c) => ((QuestIDComponent)c).value));

        // A plain index: it collects every quest entity whose parent has a given QuestID.
        quest
            .AddEntityIndex(new Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>(QuestParent, quest.GetGroup(QuestMatcher.QuestParent), (e, c) => ((QuestParentComponent)c).questID));

        // This index and the next both watch the QuestUnit group. This one is primary by FSM
        // variable name, so names must be unique; the next groups units by QuestID.
        quest
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<QuestEntity, string>(QuestUnitFsmVariableName, quest.GetGroup(QuestMatcher.QuestUnit), (e, c) => ((QuestUnitComponent)c).fsmVariableName));

        quest
            .AddEntityIndex(new Entitas.EntityIndex<QuestEntity, CatQuest.Data.QuestID>(QuestUnitQuestID, quest.GetGroup(QuestMatcher.QuestUnit), (e, c) => ((QuestUnitComponent)c).questID));

        // Keyed by a GameEntity reference, so at most one combat entity can name a given target.
        combat
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>(SensedBy, combat.GetGroup(CombatMatcher.SensedBy), (e, c) => ((SensedByComponent)c).target));

        // At most one sensor combat entity per source game entity.
        combat
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>(Sensor, combat.GetGroup(CombatMatcher.Sensor), (e, c) => ((SensorComponent)c).source));

        game
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, UnitSpawner>(Spawner, game.GetGroup(GameMatcher.Spawner), (e, c) => ((SpawnerComponent)c).link));

        // A plain index: returns all game entities that point to the same spawner entity.
        game
            .AddEntityIndex(new Entitas.EntityIndex<GameEntity, GameEntity>(SpawnerRef, game.GetGroup(GameMatcher.SpawnerRef), (e, c) => ((SpawnerRefComponent)c).value));

        combat
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<CombatEntity, GameEntity>(SpellStatusStack, combat.GetGroup(CombatMatcher.SpellStatusStack), (e, c) => ((SpellStatusStackComponent)c).target));

        // At most one game entity per GameTrigger.
        game
            .AddEntityIndex(new Entitas.PrimaryEntityIndex<GameEntity, GameTrigger>(Trigger, game.GetGroup(GameMatcher.Trigger), (e, c) => ((TriggerComponent)c).value));
    }
}
