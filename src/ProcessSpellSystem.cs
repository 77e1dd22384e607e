/*
 * Applies spell hits and spell-area enter and exit events to targets as instant and over-time
 * effects. Hits and area entries create one effect entity per instant effect. For each over-time
 * effect they refresh a matching active effect on the same target or create a new one. SpellFlag
 * effects are also counted in the target's status-stack entity, found through
 * GetEntityWithSpellStatusStack. Area exits decrement the matching stack entry; when it reaches
 * zero, the spell's active over-time effects are flagged for removal. A target fully resistant to
 * the spell's element gets no over-time effects from a hit, while an area entry still applies its
 * Invincibility and SpellFlag effects.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using CatQuest.Data;

public class ProcessSpellSystem : IExecuteSystem {
  
  private CombatContext combatContext;

  private readonly IGroup<CombatEntity> entities;
  /// <summary>
  /// Every live over-time effect entity; FindActiveSpellMatch scans it linearly for one with the
  /// same target, effect and spell data.
  /// </summary>
  private readonly IGroup<CombatEntity> activeSpellEntities;
  
  public ProcessSpellSystem(Contexts contexts) {
    this.combatContext = contexts.combat;
    
    this.entities = combatContext.GetGroup(
      CombatMatcher
        .AnyOf(CombatMatcher.SpellHit, CombatMatcher.SpellAreaCommand));
        
    this.activeSpellEntities = combatContext.GetGroup(
      CombatMatcher
        .AllOf(
          CombatMatcher.SpellOverTimeEffect));
  }
  
  public void Execute() {
    foreach (var e in this.entities) {
      // An exit event whose stack could not be reduced is left unmarked, so it stays in the group
      // and is processed again next frame.
      bool shouldCleanup = true;
      var source = e.source.value;
      var data = e.spellData.data;
      var target = e.target.value;
      var level = e.spellLevel.value;
      var spellCasterStats = e.spellCasterStats;
      var pos = e.spellPosition.value;
      
      // Handle initial, currently only for spell effects
      if(e.isSpellHit) {
        foreach (var instantEffect in data.instantEffects) {
          
          combatContext.CreateSingleSpellEffect(
            target,
            source,
            instantEffect,
            data,
            level,
            spellCasterStats,
            pos);
        }
        
        // A direct hit on an immune target skips all over-time effects, SpellFlag included, but
        // the instant effects above are still created.
        if(ImmuneToElement(data, target) == false) {
          foreach (var overTimeEffect in data.overtimeEffects) {
            var overTimeSpellEffect =
              ProcessOverTimeEffect(e, overTimeEffect);
              
            // SpellFlag effects are also registered in the target's status stack; passing false
            // means a hit never raises an existing entry's count.
            if(overTimeEffect.effect.effectType == SpellEffectType.SpellFlag) {
              AddToSpellStack(e, overTimeEffect, false);
            }
          }
        }
      }
      // Handle area
      else {
        if(e.spellAreaCommand.enter) {
          foreach (var instantEffect in data.instantEffects) {
            combatContext.CreateSingleSpellEffect(
              target,
              source,
              instantEffect,
              data,
              level,
              spellCasterStats,
              pos);
          }

          bool immuneToElement = ImmuneToElement(data, target);

          foreach (var overTimeEffect in data.overtimeEffects) {
            // Immune targets entering an area still get Invincibility and SpellFlag effects; every
            // other over-time effect is skipped.
            if (immuneToElement && overTimeEffect.effect.effectType != SpellEffectType.Invincibility && overTimeEffect.effect.effectType != SpellEffectType.SpellFlag) {
              continue;
            }

            var overTimeSpellEffect = ProcessOverTimeEffect(e, overTimeEffect);
            // The area flag is set on the effect entity whether it was just created or only
            // refreshed.
            overTimeSpellEffect.isSpellAreaEffect = true;
            if(overTimeEffect.effect.effectType == SpellEffectType.SpellFlag) {
              AddToSpellStack(e, overTimeEffect, true);
            }
          }
        }
        else {
          // An exit only touches SpellFlag effects; other over-time effects are not changed here.
          foreach (var overTimeEffect in data.overtimeEffects) {
            if(overTimeEffect.effect.effectType == SpellEffectType.SpellFlag) {
              if(ReduceFromSpellStack(e, overTimeEffect) == false) {
                shouldCleanup = false;
              }
            }
          }
        }
      }
      
      if(shouldCleanup) {
        e.markedForCleanup = true;
      }
    }
  }
  
  /// <summary>
  /// Returns the first active over-time effect entity whose target, inner effect and spell data
  /// compare equal with ==, or null when none match.
  /// </summary>
  private CombatEntity FindActiveSpellMatch(GameEntity target, OverTimeEffect effect, SpellData data) {
    foreach (var e in this.activeSpellEntities) {
      if
      (e.target.value == target &&
        e.spellOverTimeEffect.value.effect == effect.effect &&
        e.spellData.data == data) {
        return e;
      }
    }
    return null;
  }
  
  /// <summary>
  /// Reapplying the same effect from the same spell does not stack. The existing entity's timer and
  /// tick count are reset to full, and its level only rises: a level 2 recast over a level 3 effect
  /// keeps level 3.
  /// </summary>
  private CombatEntity ProcessOverTimeEffect(CombatEntity e, OverTimeEffect overtimeEffect) {
    var source = e.source.value;
    var data = e.spellData.data;
    var target = e.target.value;
    var level = e.spellLevel.value;
    var duration = overtimeEffect.duration;
    var tick = overtimeEffect.tick;
    var spellCasterStats = e.spellCasterStats;
    var pos = e.spellPosition.value;
    
    var spellMatch = FindActiveSpellMatch(target, overtimeEffect, data);
    if(spellMatch == null) {
      spellMatch = combatContext.CreateOverTimeSpellEffect(
        target,
        source,
        overtimeEffect,
        data,
        level,
        spellCasterStats,
        pos);
    }
    else {
      // Refresh duration
      spellMatch.timer.remainingTime = duration;

      if(spellMatch.hasSpellTicks) {
        spellMatch.spellTicks.remainingTicks = tick;
      }
      
      if(spellMatch.spellLevel.value < level) {
        spellMatch.ReplaceSpellLevel(level);
      }
    }
    
    return spellMatch;
  }
  
  /// <summary>
  /// Records a SpellFlag effect in the target's single status-stack entity. If the effect already
  /// has an entry, an area entry increments its count and a hit returns without changes. Otherwise
  /// a new entry with count 1 is added, the target's status reference is replaced with the entry
  /// list, and the effect's tint is applied. When an existing stack gains a new effect, the stack
  /// is unmarked for cleanup, and each of the spell's over-time effects is either cleared of its
  /// removal flag or recreated.
  /// </summary>
  private void AddToSpellStack(
    CombatEntity e,
    OverTimeEffect overTimeEffect,
    bool spellArea) {
      
    var target = e.target.value;
    
    // Match your spell stack with another
    var spellStackMatch =
      combatContext.GetEntityWithSpellStatusStack(target);
      
    // No match, create a new stack
    if(spellStackMatch == null) {
      spellStackMatch = combatContext.CreateSpellStatusStack(target);
    }
    // Found a previous one
    else {
      // See if the over time effect was already found
      foreach (var item in spellStackMatch.spellStatusStack.entries) {
        if(item.overTimeEffect == overTimeEffect) {
        
          // Counting only area entries pairs each enter with its exit, so overlapping areas of one
          // effect keep the status until the last one is left. For example, two enters give a
          // count of 2, and the first exit leaves 1.
          if(spellArea) {
            ++item.count;
          }
          return;
        }
      }
      
      // A stack marked for cleanup by an earlier exit is revived here before the new entry is
      // added.
      spellStackMatch.markedForCleanup = false;
      
      // Given the fact this status is an overtime effect,
      // other re-applications of this status has to refresh the duration of the effect entities
      //
      // Find matching entity for effects and refresh timers
      var data = e.spellData.data;
      foreach (var overtimeEffect in data.overtimeEffects) {
        var effectMatch =
          FindActiveSpellMatch(target, overtimeEffect, data);
            
        if(effectMatch != null) {
          effectMatch.isSpellRemoveEffect = false;
        }
        else {
          combatContext.CreateOverTimeSpellEffect(
            target,
            e.source.value,
            overtimeEffect,
            data,
            e.spellLevel.value,
            e.spellCasterStats,
            e.spellPosition.value);
        }
      }
    }
    
    // Add status to stack
    var stackEntry = new SpellStatusStackEntry {
      overTimeEffect = overTimeEffect,
      count = 1
    };
    
    spellStackMatch.spellStatusStack.entries.Add(stackEntry);
    target.ReplaceSpellStatusRef(spellStackMatch.spellStatusStack.entries);
    
    ScriptingUtils.ApplySpellEffectTint(target, overTimeEffect, 0.5f);
  }
  
  /// <summary>
  /// Returns false when there is no live stack or no entry for the effect, which makes the caller
  /// keep the exit event and retry it. When the count reaches zero, the entry is removed, its tint
  /// is cleared, and each matching over-time effect of this spell gets isSpellRemoveEffect. The
  /// stack is marked for cleanup when it becomes empty, or when its target has no status reference.
  /// </summary>
  private bool ReduceFromSpellStack(CombatEntity e, OverTimeEffect overTimeEffect) {
    var target = e.target.value;
    var data = e.spellData.data;
    
    // Match your spell stack with another
    var spellStackMatch =
      combatContext.GetEntityWithSpellStatusStack(target);
      
    if(spellStackMatch == null || spellStackMatch.markedForCleanup) {
      return false;
    }
    
    SpellStatusStackEntry entry = null;
    foreach (var item in spellStackMatch.spellStatusStack.entries) {
      if(item.overTimeEffect == overTimeEffect) {
        entry = item;
        break;
      }
    }
    
    if(entry == null) {
      return false;
    }
    
    --entry.count;
    
    if(entry.count == 0) {
      spellStackMatch.spellStatusStack.entries.Remove(entry);
      
      ScriptingUtils.RemoveSpellEffectTint(target, overTimeEffect, 0.5f);
      
      if(target.hasSpellStatusRef) {
        target.ReplaceSpellStatusRef(spellStackMatch.spellStatusStack.entries);

      } else {
        spellStackMatch.markedForCleanup = true;
      }
      
      if(spellStackMatch.spellStatusStack.entries.Count == 0) {
        spellStackMatch.markedForCleanup = true;
        
      }
      
      foreach (var overtimeEffect in data.overtimeEffects) {
        var effectMatch =
          FindActiveSpellMatch(target, overtimeEffect, data);

        if(effectMatch != null) {
          effectMatch.isSpellRemoveEffect = true;
        }
      }
    }
    
    return true;
  }

  /// <summary>
  /// Targets without stats count as immune. Otherwise immunity means a resistance of exactly 100 to
  /// the spell's element, so 99 still lets effects through.
  /// </summary>
  private bool ImmuneToElement(SpellData data, GameEntity target) {
    if(target.hasStats == false) {
      return true;
    }
    return Utils.GetElementalResistance(target.stats, data.elementalType) == 100;
  }
}
