/*
 * Tracks whether player-controlled entities are in combat mode. A player leaves combat mode when
 * its sensed-by entity exists and nothing senses it. Any collected hit whose source or target is
 * player controlled puts every player back into combat mode. The hit collector is cleared each
 * Execute and at TearDown, so hits count only once.
 */
using Entitas;

public class UpdateCombatModeSystem : IExecuteSystem, ITearDownSystem
{
    readonly GameContext gameContext;
    readonly CombatContext combatContext;

    readonly IGroup<GameEntity> players;
    /// <summary>
    /// The collector keeps hits across frames until it is cleared, unlike a group.
    /// </summary>
    readonly ICollector<CombatEntity> combatActions;

    public UpdateCombatModeSystem(Contexts contexts)
    {
        this.gameContext = contexts.game;
        this.combatContext = contexts.combat;

        this.players = gameContext.GetGroup(GameMatcher.PlayerControlled);
        this.combatActions = combatContext.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.Target).AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.ProjectileHit, CombatMatcher.DashAttackHit));
    }

    public void Execute()
    {
        foreach (var e in this.players)
        {
            var enterCombatMode = true;

            var sensor = combatContext.GetEntityWithSensedBy(e);
            // A player with no sensed-by entity keeps its current combat mode; only an empty
            // sources list takes it out.
            if (sensor != null && sensor.sensedBy.sources.Count == 0)
            {
                enterCombatMode = false;
            }

            // This line can only turn combat mode off, never on.
            e.isInCombatMode = e.isInCombatMode && enterCombatMode;
        }
        
        // Hits are applied after the exit check, so a hit in the same frame puts players back into
        // combat mode.
        foreach (var e in this.combatActions.collectedEntities)
        {
            
            // One hit involving any player-controlled unit puts all players into combat mode, not
            // only the one involved.
            if ((e.source.value != null && e.source.value.isPlayerControlled) ||
                (e.hasTarget && e.target.value.isPlayerControlled))
            {
                
                foreach (var player in this.players)
                {
                    player.isInCombatMode = true;
                }
            }
        }
        // Clearing here stops the same hits being counted on the next frame.
        this.combatActions.ClearCollectedEntities();
    }

    void ITearDownSystem.TearDown()
    {
        this.combatActions.ClearCollectedEntities();
    }
}
