/*
 * Starts queued spell commands once their source can pay for them. Commands from killed sources
 * are dropped, and commands whose timer is still running wait for later frames. For
 * player-controlled sources the mana cost is reduced by passive stats. A human player pays that
 * cost, while an AI player only needs to hold enough mana. A shortfall flashes the caster, plays a
 * sound and shows a pooled no-mana text instead of casting; successful casts go to
 * StartSpellCommand.
 */
using Entitas;
using UnityEngine;
using Gardaro.Localization;
using CatQuest;

public class ProcessSpellCommandSystem : IExecuteSystem {

  private CombatContext combatContext;

  private IGroup<CombatEntity> entities;

  public ProcessSpellCommandSystem(Contexts contexts) {
    this.combatContext = contexts.combat;
    entities = combatContext.GetGroup(
	    CombatMatcher.AllOf(
      CombatMatcher.Source,
      CombatMatcher.SpellData,
      CombatMatcher.Position,
      CombatMatcher.SpellLevel,
      CombatMatcher.SpellCommand));
  }
  
  public void Execute() {
    foreach (var e in this.entities) {
      var source = e.source.value;
      var data = e.spellData.data;

      if (source.isKilled) {
        e.markedForCleanup = true;
        continue;
      }
      
      // Handle wait spells (spells with a birthing time)
      if (e.hasTimer && e.isTimerComplete == false) {
        continue;
      }
      
      // Handle player mana costs
      if (source.isPlayerControlled) {
        int manaCost = Formula.CalculateManaCost(data.manaCost, source.passiveStats.spellCostReduction.Value);

        // The check uses the reduced cost, but only non-AI players have mana deducted; an AI
        // companion casts without spending once it holds enough.
        if(source.mana.value >= manaCost) {
          if (!source.isAIPlayer) {
            // A spell with a nonzero base cost charges at least 1, so a cost reduced to 0 still
            // takes 1 mana, while a base cost of 0 stays free.
            manaCost = data.manaCost != 0 ? Mathf.Max(manaCost, 1) : 0;
            source.ReplaceMana(source.mana.value - manaCost);
          }
        } else {
          source.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.noManaFlash.color, 0.15f);
          Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.noMana);
          
          // The pooled text is placed at the command's position, given the NO_MANA translation
          // key, and handed to OnAnimationComplete when its animation ends.
          var instance = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<CombatTextBehaviour>(Contexts.sharedInstance.config.gameConfig.value.prefabs.combatText);
          if(instance != null) {
            instance.transform.position = e.position.value;
            instance.textMesh.Translate("Script/NO_MANA");
            instance.Play(Contexts.sharedInstance.config.gameConfig.value.noManaTextAnimation, OnAnimationComplete);
          }
          
          e.markedForCleanup = true;
          continue;
        }
      }
      
      // Only player spells cast by a player-controlled source with a player id rumble that
      // player's controller.
      if(e.hasSource && source.isPlayerControlled && source.hasPlayerId && data.isPlayerSpell) {
		  VibrationController.Instance.MediumRumble(source.playerId.value);
      }

      combatContext.StartSpellCommand(source, data, e.spellLevel.value, e.spellCasterStats);
      e.markedForCleanup = true;
    }
  }
  
  /// <summary>
  /// Callback for the no-mana text; it calls Destroy on the instance once its animation finishes.
  /// </summary>
  private void OnAnimationComplete(CombatTextBehaviour instance) {
    instance.Destroy();
  }
}
