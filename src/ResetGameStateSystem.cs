/*
 * Reloads the game from saved data when a Reset command entity appears. A frame's reset commands
 * are handled once: started quests are ended and cleared, the undo log is reverted, and the saved
 * game is loaded. Both players are then revived at the checkpoint, the environment and music are
 * chosen, and projectiles and spells are cleared. Input stays off until player one's wake
 * animation ends; then world input returns and the current quest is started again. All collected
 * commands are marked destroyed.
 */
using System.Collections.Generic;
using CatQuest.Restore;
using Entitas;
using UnityEngine;

public class ResetGameStateSystem : ReactiveSystem<GameStateEntity>
{
  private GameStateContext gameStateContext;
  private GameContext gameContext;
  private QuestContext questContext;

  public ResetGameStateSystem (Contexts contexts) : base (contexts.gameState)
  {
    gameStateContext = contexts.gameState;
    gameContext = contexts.game;
    questContext = contexts.quest;
  }

  protected override void Execute (List<GameStateEntity> entities)
  {
    // Several reset commands in one frame cause one reload. Quests are ended and recorded changes
    // reverted before LoadGame, so the loaded data lands on state with those changes removed.
    if (entities.Count > 0)
    {
      ResetQuestStates ();

      // Load PlayerRestorePoint stuff
      gameStateContext.LoadGame ();

      RestoreGameState ();
    }

    foreach (var e in entities)
    {
      e.isDestroyed = true;
    }
  }

  /// <summary>
  /// The trigger collects every GameStateCommand entity, but only Reset commands reach Execute.
  /// </summary>
  protected override bool Filter (GameStateEntity entity)
  {
    return entity.gameStateCommand.value == GameStateCommand.Reset;
  }

  protected override ICollector<GameStateEntity> GetTrigger (IContext<GameStateEntity> context)
  {
    return context.CreateCollector (GameStateMatcher.GameStateCommand);
  }

  private void RestoreGameState ()
  {
    Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Set, InputState.None);

    // Turn triggers back on
    ScriptingUtils.TriggersOn ();

    // Turn monster chest back on
    ScriptingUtils.MonsterChestOn ();

    // Players 0 and 1 are both restored and teleported unconditionally, so both player entities
    // must exist.
    var p1 = gameContext.GetEntityWithPlayerId (0);
    var p2 = gameContext.GetEntityWithPlayerId (1);

    RestorePlayerEntity (p1);
    RestorePlayerEntity (p2);

    // Player one faces right and player two faces left after teleporting to their checkpoint
    // positions.
    p1.AddTeleportCommand (gameStateContext.checkpoint.p1position);
    p1.facing.value = Vector3.right;

    p2.AddTeleportCommand(gameStateContext.checkpoint.p2position);
    p2.facing.value = Vector3.left;

    // The environment is worked out from both checkpoint positions as an overworld scene.
    // Replacing it lets GameStateChangedSystem react, for example with the desert achievement
    // check.
    var environment = ScriptingUtils.GetEnvironment (
      gameStateContext.checkpoint.p1position,
      gameStateContext.checkpoint.p2position,
      SceneType.Overworld
    );
    gameStateContext.ReplaceEnvironment (environment);
    Contexts.sharedInstance.audio.CreateBGM (Contexts.sharedInstance.config.gameConfig.value.sounds.environmentSpecificOverworld, 0);

    LoadQuestMusic ();

    // The wake animation played in RestorePlayerEntity ends by calling OnWakeAnimEnd, which turns
    // world input back on and restarts the quest.
    p1.unitViewController.value.model.animationEventHandler.OnWakeAnimEnd.AddOnce (OnWakeAnimEnd);

    Contexts.sharedInstance.game.ClearSpawnedProjectiles ();
    Contexts.sharedInstance.combat.SetSpellAnimationEventsActive (true);
    Contexts.sharedInstance.combat.ClearActiveSpells ();
  }

  private void RestorePlayerEntity (GameEntity e)
  {
    e.isKilled = false;
    // Health and defence return to their maximums and mana to the mana stat. Replacing experience
    // with its own value makes its change listeners fire again.
    e.ReplaceHealth (e.GetMaxHealth ());
    e.ReplaceMana (e.stats.mana.Value);
    e.ReplaceDefence (e.GetMaxDefence ());
    e.unitFlags.value = UnitFlags.None;
    e.unitFlags.value = UnitFlags.CannotBeTargeted;
    gameStateContext.ReplaceExperience (gameStateContext.experience.value);

    var viewController = e.unitViewController.value;
    viewController.model.tinter.Reset ();
    // The die, hit and wake triggers are cleared before the wake state is played directly.
    viewController.model.animator.ResetTrigger (Constants.AnimatorHash.DieTrigger);
    viewController.model.animator.ResetTrigger (Constants.AnimatorHash.HitTrigger);
    viewController.model.animator.ResetTrigger (Constants.AnimatorHash.WakeTrigger);
    viewController.model.animator.Play (Constants.AnimatorHash.WakeState);
  }

  private void ResetQuestStates ()
  {
    foreach (var questEntity in Contexts.sharedInstance.quest.GetEntities (QuestMatcher.QuestStarted))
    {
      if (questEntity.hasQuestController)
      {
        // NOTE: While reloading mid sub quest this is going to be the Overworld
        // Request or whatever quest was retsored...it's not necessarily
        // current quest
        questEntity.questController.value.EndQuestController ();
      }
      // Each started quest returns to not started with its current state and history cleared, and
      // the current quest is set to null.
      questEntity.isQuestStarted = false;
      questEntity.isQuestCompleted = false;
      questEntity.questState.current = null;
      questEntity.questState.history.Clear ();
      gameStateContext.ReplaceCurrentQuest (null);
      questEntity.isSubQuest = false;
    }

    // RevertAll followed by Clear means a later reset does not revert the same changes again.
    GameStateUndo.RevertAll ();
    GameStateUndo.Clear ();
  }

  private void LoadQuestMusic ()
  {
    // Quest music is loaded only when a current quest was restored by LoadGame.
    if (gameStateContext.currentQuest.questID != null)
    {
      var questID = gameStateContext.currentQuest.questID;
      questContext.GetEntityWithQuestID (questID).questController.value.LoadQuestMusic ();
    }
  }

  private void StartQuest ()
  {
    gameStateContext.ReplaceGameOver (false);
    // Replacing the current quest with its own id makes its listeners fire before the quest
    // starts.
    gameStateContext.ReplaceCurrentQuest (gameStateContext.currentQuest.questID);

    if (gameStateContext.currentQuest.questID != null)
    {
      var questID = gameStateContext.currentQuest.questID;
      questContext.StartQuest (questID);
    }
  }

  private void OnWakeAnimEnd ()
  {
    Contexts.sharedInstance.input.CreateInputStateCommand (InputStateCommand.Set, InputState.World);
    StartQuest ();
  }
}
