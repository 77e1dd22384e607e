/*
 * Adds mana to game entities from two sources: a timed regen for player-controlled units while a
 * game mode flag is on, and one-shot combat entities carrying a regen amount for their source.
 * Each combat entity is destroyed after one use, and mana is always clamped between zero and the
 * unit's max mana stat.
 */
using CatQuest.Data;
using Entitas;

public class ManaRegenSystem : IExecuteSystem {
    private CombatContext combatContext;
    private IGroup<CombatEntity> entities;
    private IGroup<GameEntity> playerEntities;

    private float currentTimeElapsed;
    private readonly float autoRegenInterval;
    private readonly int autoRegenValue;
    
    public ManaRegenSystem(Contexts contexts) {
        combatContext = contexts.combat;
        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.ManaRegen));
        playerEntities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled));
        autoRegenInterval = Contexts.sharedInstance.config.gameConfig.value.mewGameSettings.autoRegenInterval;
        autoRegenValue = Contexts.sharedInstance.config.gameConfig.value.mewGameSettings.autoRegenValue;
    }
    
    public void Execute() {
        if (Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.PurreMagic)) {
            // The check runs before this frame's time is added, and at most one interval is used
            // per frame; subtracting keeps the overshoot, so 0.3 seconds past an interval counts
            // toward the next one.
            if (currentTimeElapsed >= autoRegenInterval) {
                currentTimeElapsed -= autoRegenInterval;
                foreach (GameEntity gameEntity in playerEntities) {
                    if (gameEntity.hasStats && gameEntity.hasMana) {
                        RegenMana(gameEntity, autoRegenValue);
                    }
                }
            }

            currentTimeElapsed += UnityEngine.Time.deltaTime;
        }
        
        foreach (CombatEntity entity in entities) {
            GameEntity source = entity.source.value;

            // A source without stats or mana can't receive mana, but the entity is still destroyed
            // so it isn't retried.
            if (!source.hasStats || !source.hasMana) {
                entity.isDestroyed = true;
                continue;
            }

            int manaRegen = entity.manaRegen.value;
            RegenMana(source, manaRegen);
            entity.isDestroyed = true;
        }
    }

    private void RegenMana(GameEntity source, int regenValue) {
        int maxCap = source.stats.mana.Value;
        // With 30 mana, a regen of 25 and a max of 50, mana becomes 50; a negative regen stops at
        // 0.
        int manaToReplace = UnityEngine.Mathf.Clamp(source.mana.value + regenValue, 0, maxCap);
        source.ReplaceMana(manaToReplace);
    }
}
