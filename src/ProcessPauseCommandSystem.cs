/*
 * Turns pause and unpause command entities into pause state. A pause ORs its flags into the shared
 * pause flags. With TimeScale set, time is frozen; otherwise time keeps running, but characters
 * leave combat mode, monsters stop with their behaviour trees disabled, and spawned projectiles
 * are cleared. Unpause clears all flags, restores the time scale and re-enables monster behaviour
 * trees. Each command entity is marked destroyed after handling, and TearDown leaves the game
 * unpaused at normal speed.
 */
using System.Collections.Generic;
using Entitas;

public class ProcessPauseCommandSystem : ReactiveSystem<GameStateEntity>, ITearDownSystem
{
  private ConfigContext configContext;
  private GameStateContext gameStateContext;
  private GameContext gameContext;

  public ProcessPauseCommandSystem(Contexts contexts)
    : base(contexts.gameState)
  {
    configContext = contexts.config;
    gameStateContext = contexts.gameState;
    gameContext = contexts.game;
  }

  protected override void Execute(List<GameStateEntity> entities)
  {
    foreach (var entity in entities)
    {
      var command = entity.pauseCommand.command;
      var flags = entity.pauseCommand.flags;

      // Pause
      if (command == PauseCommand.Pause)
      {
        // Flags accumulate, so two pauses with different flags both stay set until the next
        // unpause.
        gameStateContext.pause.flags |= flags;
        entity.isDestroyed = true;

        // This checks the accumulated flags, so once TimeScale is set, a later pause of any kind
        // only keeps time frozen and skips the monster handling.
        if (gameStateContext.HasPauseFlag(PauseFlags.TimeScale))
        {
          UnityEngine.Time.timeScale = 0;
        }
        else
        {
          TakeCharactersOutOfCombatMode ();
          DisableMonsterBehaviorTreeControllers ();
          gameContext.ClearSpawnedProjectiles ();
        }
      }

      // Unpause
      if (command == PauseCommand.Unpause)
      {
        // A single unpause clears every flag, whichever pauses set them.
        gameStateContext.pause.flags = PauseFlags.None;
        var gameConfig = configContext.gameConfig.value;
        // Resumes at the mew-game time scale from config when FastFurwards is set; otherwise at 1.
        UnityEngine.Time.timeScale = gameStateContext.mewGameFlags.value.HasFlag(MewGameFlags.FastFurwards) ?
          gameConfig.mewGameSettings.timeScale : 1f;
        entity.isDestroyed = true;
        EnableMonsterBehaviorTreeControllers ();
      }
    }
  }

  protected override bool Filter(GameStateEntity entity)
  {
    return entity.hasPauseCommand;
  }

  protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
  {
    return context.CreateCollector(GameStateMatcher.PauseCommand);
  }

  #region ITearDownSystem implementation

  /// <summary>
  /// At teardown, the flags are cleared and the time scale is set back to 1.
  /// </summary>
  public void TearDown ()
  {
    gameStateContext.pause.flags = PauseFlags.None;
    UnityEngine.Time.timeScale = 1f;
  }

  #endregion

  private void TakeCharactersOutOfCombatMode ()
  {
    var cat = gameContext.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
    if (cat != null)
    {
      cat.isInCombatMode = false;
    }
    var dog = gameContext.GetEntityWithPlayerCharacter(PlayerCharacter.Dog);
    if (dog != null)
    {
      dog.isInCombatMode = false;
    }
  }

  private void EnableMonsterBehaviorTreeControllers ()
  {
    foreach (var e in gameContext.GetEntities (GameMatcher.Monster))
    {
      if (e.hasBehaviorTreeController)
      {
        e.behaviorTreeController.value.EnableBehavior ();
      }
    }
  }

  private void DisableMonsterBehaviorTreeControllers ()
  {
    foreach (var e in gameContext.GetEntities (GameMatcher.Monster))
    {
      var unitViewController = e.unitViewController.value;

      // NOTE: Fireball side effects might still be attacking after scene reload
      if (unitViewController.model != null && e.isAttacking)
      {
        // Attacking monsters with a loaded model are put back into the idle animator state.
        unitViewController.SetAnimatorState (Constants.AnimatorHash.IdleState);
      }

      e.isMoving = false;

      if (e.hasBehaviorTreeController)
      {
        e.behaviorTreeController.value.DisableBehavior ();
      }
    }
  }
}
