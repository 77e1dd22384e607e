/*
 * Drives the AI of companions with a companion AI state in single-player mode. It tracks time
 * since the human player's last hit, and after exitCombatDelay takes player 1 out of combat mode.
 * Outside the PurreMagic game mode it paces bursts of attacks with random counts and delays. It
 * ticks spell cooldowns, and for an AI player in combat it picks and casts one ready equipped
 * spell each spell period. It also drops a target that is gone or no longer sensed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class UpdateCompanionAIStateSystem : IExecuteSystem, ITearDownSystem
{
    /// <summary>
    /// Reusable slot tying an equipped spell to a selection priority, so spell picking allocates
    /// nothing each frame.
    /// </summary>
    protected internal class PooledSpell
    {
        public float priority;
        public SpellAttained spellAttained;

        public void SetData(SpellAttained spellAttained)
        {
            // The slot's priority is cleared only when a different spell object is assigned;
            // setting the same one keeps it.
            if (this.spellAttained != spellAttained)
            {
                Reset();
            }
            
            this.spellAttained = spellAttained;
        }

        public bool IsActive(float timeInCombat)
        {
            // A slot is ready when it holds a spell whose cooldown has counted down to zero or
            // below.
            return spellAttained != null && spellAttained.cooldown <= 0f;
        }

        public void PutIntoCooldown()
        {
            // The cooldown is written to the attained-spell object itself, so any code reading
            // that object sees the same cooldown.
            spellAttained.cooldown = spellAttained.data.cooldown;
        }

        private void Reset()
        {
            priority = 0f;
            spellAttained = null;
        }
    }
    
    protected internal class PooledSpellComparer : IComparer<PooledSpell>
    {
        public int Compare(PooledSpell x, PooledSpell y)
        {
            // Comparing y to x sorts the highest priority first; for example 0.9 comes before 0.3.
            return y.priority.CompareTo(x.priority);
        } 
    }
    
    GameConfigData gameConfigData;
    FrameworkContext frameworkContext;
    CombatContext combatContext;
    GameContext gameContext;
    GameStateContext gameStateContext;
    IGroup<GameEntity> group;
    ICollector<CombatEntity> combatActions;

    /// <summary>
    /// Both timers belong to the system, not to each companion, so several companions would share
    /// them.
    /// </summary>
    float timeSinceLastPlayerCombatAction = 0f;
    float timeInCombat = 0f;
    
    List<SpellAttained> spells = new List<SpellAttained>();
    /// <summary>
    /// Four slots are made in the constructor, and equipped spells are mapped onto them by index,
    /// so at most four can be equipped.
    /// </summary>
    List<PooledSpell> pooledSpells = new List<PooledSpell>(4);
    List<PooledSpell> selectionPool = new List<PooledSpell>(4);
    PooledSpellComparer pooledSpellComparer = new PooledSpellComparer();


    public UpdateCompanionAIStateSystem(Contexts contexts)
    {
        this.gameConfigData = contexts.config.gameConfig.value;
        this.frameworkContext = contexts.framework;
        this.gameContext = contexts.game;
        this.combatContext = contexts.combat;
        this.gameStateContext = contexts.gameState;
        this.group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.CompanionAIState));
        this.combatActions = combatContext.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.Target).AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.ProjectileHit, CombatMatcher.DashAttackHit));
        
        for (int i = 0; i < 4; i++)
        {
            this.pooledSpells.Add(new PooledSpell());
        }
    }

    public void Execute()
    {
        bool isPurreMagic = Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.PurreMagic);
        // Any pause flag counts, not only a companion-specific one.
        bool isPaused = this.gameStateContext.pause.flags != 0;
        
        if (this.gameStateContext.gameMode.value == GameMode.TwoPlayer || isPaused)
        {
            // In two-player mode or while paused, collected hits are discarded so they don't reset
            // the timer once play resumes.
            combatActions.ClearCollectedEntities();
            return;
        }
        
        float deltaTime = frameworkContext.timeService.value.deltaTime;

        int attacksMin = gameConfigData.companionAttacksMin;
        int attacksMax = gameConfigData.companionAttacksMax;
        float delayMin = gameConfigData.companionAttackDelayMin;
        float delayMax = gameConfigData.companionAttackDelayMax;
        float exitCombatDelay = gameConfigData.companionSettings.exitCombatDelay;
        
        this.timeSinceLastPlayerCombatAction += deltaTime;

        foreach (var entity in combatActions.collectedEntities)
        {
            var sourceEntity = entity.source.value;
            
            // Only hits from the human player reset the timer; the companion's own hits do not
            // keep it in combat.
            if (sourceEntity != null && sourceEntity.isPlayerControlled && !sourceEntity.isAIPlayer)
            {
                this.timeSinceLastPlayerCombatAction = 0f;
                break;
            }
        }
        
        combatActions.ClearCollectedEntities();

        if (this.timeSinceLastPlayerCombatAction >= exitCombatDelay)
        {
            // For example, with exitCombatDelay at 3, player 1 leaves combat mode 3 seconds after
            // the human player's last hit.
            gameContext.GetEntityWithPlayerId(1).isInCombatMode = false;
        }
        
        foreach (var e in group)
        {
            var companionAIState = e.companionAIState;
            
            if (!isPurreMagic)
            {
                if (!e.isInCombatMode)
                {
                    // Out of combat the companion is primed for one attack with no delay, and the
                    // shared combat timer restarts.
                    companionAIState.attacksLeft = 1;
                    companionAIState.attackDelayTimeRemaining = 0f;
                    this.timeInCombat = 0f;
                }
                
                

                if (companionAIState.attackDelayTimeRemaining > 0f)
                {
                    companionAIState.attackDelayTimeRemaining = Mathf.Max(companionAIState.attackDelayTimeRemaining - deltaTime, 0f);
                }
                
                if (companionAIState.attacksLeft == 0 && companionAIState.attackDelayTimeRemaining <= 0f)
                {
                    // Integer Random.Range excludes the upper bound, so the +1 makes attacksMax
                    // possible; with 2 and 4 the burst is 2, 3 or 4 attacks.
                    companionAIState.attacksLeft = UnityEngine.Random.Range(attacksMin, attacksMax + 1);
                    // The float overload includes both ends, so the delay lies between delayMin
                    // and delayMax inclusive.
                    companionAIState.attackDelayTimeRemaining = UnityEngine.Random.Range(delayMin, delayMax);
                }
            }
            
            // This runs inside the companion loop, so cooldowns go down by deltaTime once for each
            // companion in the group every frame.
            foreach (var attainedSpells in gameStateContext.spellsAttainedList.value)
            {
                attainedSpells.cooldown = Mathf.Max(attainedSpells.cooldown - deltaTime, 0f);
            }
            
            // AI castSpell logic
            if (e.isAIPlayer)
            {
                var equippedSpells = ScriptingUtils.GetEquippedSpellsOnCharacter(e.playerCharacter.value);
                {
                    for (int i = 0; i < equippedSpells.Length; i++)
                    {
                        var spell = equippedSpells[i];
                        // Slot i takes equipped spell i; slots past the equipped count keep
                        // whatever they held before.
                        pooledSpells[i].SetData(spell);
                    }
                }
                
            }
            
            if (e.isAIPlayer && e.isInCombatMode)
            {
                timeInCombat += deltaTime;

                // Spells are only considered after the companion has been in combat longer than
                // spellCastDelay.
                if (timeInCombat > gameConfigData.spellCastDelay)
                {
                    companionAIState.spellCastPeriodCountdown -= deltaTime;

                    if (companionAIState.spellCastPeriodCountdown <= 0f)
                    {
                        // Adding the period, rather than setting it, keeps the rhythm steady: with
                        // period 2 and a countdown of -0.1, the next cast is due in 1.9 seconds.
                        companionAIState.spellCastPeriodCountdown += gameConfigData.spellCastPeriod;

                        selectionPool.Clear();

                        foreach (var pooledSpell in pooledSpells)
                        {
                            if (pooledSpell.IsActive(timeInCombat))
                            {
                                // This random priority is replaced by AssignPriority below for
                                // every slot in the pool.
                                pooledSpell.priority = UnityEngine.Random.value;
                                selectionPool.Add(pooledSpell);
                            }
                        }

                        if (selectionPool.Count > 0)
                        {
                            var player1 = gameContext.GetEntityWithPlayerId(0);
                            // Health is scaled to 0..1 of the maximum; for example 30 of 100 gives
                            // 0.3 to compare with the Healpaw threshold.
                            var normalizedHealth = (float) player1.health.value / player1.GetMaxHealth();

                            foreach (var s in selectionPool)
                            {
                                AssignPriority(s, normalizedHealth, companionAIState.target);
                            }

                            selectionPool.Sort(pooledSpellComparer);
                            
                            // Only the top-priority spell is cast each period; the others wait for
                            // later periods.
                            CastSpell(e, selectionPool[0]);
                        }
                    }
                }
            }
            
            var sensorEntity = this.combatContext.GetEntityWithSensor(e);

            if (sensorEntity != null)
            {
                // A target that is killed, despawned or no longer sensed is cleared, so later
                // logic does not keep using it.
                if (companionAIState.target != null &&
                    (companionAIState.target.isKilled || companionAIState.target.isDespawned ||
                     !sensorEntity.sensor.targets.Contains(companionAIState.target)))
                {
                    companionAIState.target = null;
                }
            }
        }
    }

    public void TearDown()
    {
        combatActions.ClearCollectedEntities();
    }

    void CastSpell(GameEntity source, PooledSpell pooledSpell)
    {
        // The spell command is made with the attained spell's data and level, and a final value of
        // zero.
        this.combatContext.CreateSpellCommand(source, pooledSpell.spellAttained.data, pooledSpell.spellAttained.level, 0f);
        
        pooledSpell.PutIntoCooldown();
    }
    
    /// <summary>
    /// Scores a ready spell for this period: a random base from 0 to 1, shifted by the player's
    /// health for Healpaw and by the target's resistance for hostile spells.
    /// </summary>
    void AssignPriority(PooledSpell pooledSpell, float normalizedHealth, GameEntity target)
    {
        var spellData = pooledSpell.spellAttained.data;
        float priority = UnityEngine.Random.value;

        if (spellData.spellName == "Healpaw")
        {
            // At or below the threshold Healpaw scores 2 to 3 and beats every other spell, which
            // score at most 1; above it Healpaw scores -2 to -1 and almost always loses.
            priority += (normalizedHealth <= gameConfigData.healpawCastLowHealthThreshold) ? 2 : -2;
        }

        if (!spellData.isFriendly && target != null)
        {
            int resistance = target.stats.GetElementalResistance(spellData.elementalType);
            
            // Any positive resistance to the spell's element lowers it by 1; for example a base of
            // 0.7 becomes -0.3.
            priority += (resistance > 0) ? -1 : 0;
        }
        
        pooledSpell.priority = priority;
    }
}
