/*
 * Each frame, turns player interaction with world triggers into game actions. A first pass drops
 * killed entities from checkpoint triggers and flags trigger entities with nobody in them for
 * destruction; this pass runs even when interaction is blocked. A second pass is skipped under
 * CannotInteract or TriggersOff. It acts on the first trigger whose key requirement is met and
 * that holds a triggering entity with an InteractCommand. Portals change scene, checkpoints save
 * and heal, chests open and save, and interactables dispatch their interaction. Each handled case
 * returns at once, so at most one interaction happens per frame.
 */
using System;
using System.Collections.Generic;
using Entitas;

public class TriggerEnteredSystem : IExecuteSystem
{
	readonly FrameworkContext frameworkContext;
	readonly ConfigContext configContext;
	readonly GameContext gameContext;
    readonly GameStateContext gameStateContext;
	readonly AudioContext audioContext;
	
	readonly IGroup<GameEntity> group;

	/// <summary>
	/// Reused buffer for the group's entities; ClearTriggers refills it, so each caller returns
	/// right after calling it.
	/// </summary>
	private List<GameEntity> entities = new List<GameEntity>();
    /// <summary>
    /// Scratch list for CheckTrigger, so it can remove entries from a trigger's set after it has
    /// finished enumerating that set.
    /// </summary>
    private List<GameEntity> workingSet = new List<GameEntity>();

	public TriggerEnteredSystem(Contexts contexts) 
	{
		frameworkContext = contexts.framework;
		configContext = contexts.config;
		gameContext = contexts.game;
        gameStateContext = contexts.gameState;
		audioContext = contexts.audio;

		group = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Trigger));
	}

	public void Execute()
	{
		// Works on a copy because entities are destroyed during the loops below, which changes the
		// group.
		group.GetEntities(entities);

		foreach(GameEntity e in entities)
		{
            // Prunes killed entities first so the emptiness check below sees the pruned count.
            CheckTrigger(e);

            //if this needs to be destroyed, then update it
			if(e.trigger.value.triggeringEntities.Count == 0)
			{
                // A flagged entity still reaches the second pass, but with nobody in its set its
                // loops find no one to act for.
                e.isDestroyed = true;
            }
		}

		// Comes after the first pass so empty triggers are still flagged while interaction is
		// blocked.
		if(gameStateContext.HasGameStateFlag(GameStateFlags.CannotInteract) || gameStateContext.HasGameStateFlag(GameStateFlags.TriggersOff))
		{
			return;
		}

        foreach(GameEntity e in entities)
        {
            //make sure there's no key requirement OR that the player has that key
            if(e.trigger.value.requiredKey == null || gameStateContext.PlayerHasKey(e.trigger.value.requiredKey))
            {
                PortalTrigger portal = e.trigger.value as PortalTrigger;

                if(portal != null)
                {
                    // Any triggering entity holding an InteractCommand uses the portal; the first
                    // one found acts.
                    foreach(GameEntity p in portal.triggeringEntities)
                    {
                        if(p.hasInteractCommand)
                        {
                            if(portal.isExitPortal)
                            {
                                if(portal.useEntryPortalForExit)
                                {
                                    // The recorded entry portal is read here, so RemoveEntryPortal
                                    // has to come after this.
                                    gameStateContext.ReplaceExitPortal(gameStateContext.entryPortal.portalID);
                                }
                                else
                                {
                                    gameStateContext.ReplaceExitPortal(portal.destinationPortalID);
                                }

                                gameStateContext.RemoveEntryPortal();
                                frameworkContext.CreateSceneCommand(SceneCommand.Pop, null, configContext.gameConfig.value.cameraTransitions.dungeon);
                            }
                            else
                            {
                                // Example: entering portal A with destination B records entry A
                                // and exit B and pushes scene B; an exit portal there with
                                // useEntryPortalForExit later sets the exit back to A and pops.
                                gameStateContext.ReplaceEntryPortal(portal.portalID);
                                gameStateContext.ReplaceExitPortal(portal.destinationPortalID);
                                frameworkContext.CreateSceneCommand(SceneCommand.Push, portal.destinationScene, configContext.gameConfig.value.cameraTransitions.dungeon);
                                
                            }

                            audioContext.StopBGM(0.5f);
                            audioContext.CreateSFX(configContext.gameConfig.value.sounds.caveTransition);
                            portal.Interact();

                            // Marks this portal and the exit chosen above as obtained before the
                            // save, so the save includes both.
                            gameStateContext.GetEntityWithPortalID(portal.portalID).isObtained = true;
                            gameStateContext.GetEntityWithPortalID(gameStateContext.exitPortal.portalID).isObtained = true;

                            //do a save
                            Contexts.sharedInstance.gameState.SaveGame();

                            //destroy this entity
                            e.isDestroyed = true;

                            //clear the triggering entities on all other triggers
                            ClearTriggers();
                            // Returns at once because ClearTriggers has refilled the entities list
                            // this loop is iterating.
                            return;
                        }
                    }
                }

                CheckpointTrigger checkpoint = e.trigger.value as CheckpointTrigger;

                if(checkpoint != null)
                {
                    foreach(GameEntity p in checkpoint.triggeringEntities)
                    {
                        if(p.hasInteractCommand)
                        {
                            // Stores both players' spawn points as the checkpoint; if SaveAll
                            // fails, its callback shows the error prompt.
                            gameStateContext.ReplaceCheckpoint(checkpoint.p1SpawnPoint.position, checkpoint.p2SpawnPoint.position, true);
                            gameStateContext.SaveAll(delegate(Exception ex) 
                            {
                                SingletonMonoBehaviour<ErrorManager>.Instance.ShowErrorPrompt();
                            });

                            // In two-player mode only the living interacting player is healed
                            // through a CatnapCommand and removed from the trigger's set, so the
                            // other player can still use it. The trigger entity is flagged for
                            // destruction once the set is empty.
                            if(gameStateContext.IsTwoPlayerMode())
                            {
                                if(!p.isKilled)
                                {
                                    //just the player pulling the checkpoint gets healed
                                    p.ReplaceCatnapCommand(0f);
                                    checkpoint.triggeringEntities.Remove(p);
                                    // The return below leaves the loop right after this removal,
                                    // so enumeration does not continue over the changed set.
                                    e.isDestroyed = checkpoint.triggeringEntities.Count == 0;
                                }
                            }
                            else
                            {
                                //both players get healed
                                gameContext.GetEntityWithPlayerId(0).ReplaceCatnapCommand(0f);
                                gameContext.GetEntityWithPlayerId(1).ReplaceCatnapCommand(0f);

                                //destroy this entity
                                e.isDestroyed = true;
                            }
                            
                            audioContext.CreateSFX(configContext.gameConfig.value.sounds.worldUIButtonPress);

                            // Checkpoints return without ClearTriggers, so other trigger entities
                            // and the players' InteractCommands are kept.
                            return;
                        }
                    }
                }

                ChestTrigger chest = e.trigger.value as ChestTrigger;

                if(chest != null)
                {
                    foreach(GameEntity p in chest.triggeringEntities)
                    {
                        if(p.hasInteractCommand)
                        {
                            // The chest's triggerID is used to mark it obtained in the game state
                            // before the save.
                            chest.OpenChest();
                            gameStateContext.GetEntityWithChestID(chest.triggerID).isObtained = true;

                            //do a save
                            Contexts.sharedInstance.gameState.SaveGame();

                            //destroy this entity
                            e.isDestroyed = true;

                            //clear the triggering entities on all other triggers
                            ClearTriggers();
                            return;
                        }
                    }
                }

                Interactable interactable = e.trigger.value as Interactable;
                
                // Add-ons can veto the interaction through IsInteractable before any player is
                // checked.
                if(interactable != null && interactable.IsInteractable())
                {
                    GameEntity interactingEntity = null;
                    foreach(GameEntity p in interactable.triggeringEntities)
                    {
                        if(p.hasInteractCommand)
                        {
                            interactingEntity = p;

                            break;
                        }
                    }
                    
                    if(interactingEntity != null)
                    {
                        // The entity is destroyed at once instead of flagged; because the trigger
                        // lookup then finds nothing, Interactable creates a new trigger entity on
                        // a later entry.
                        e.Destroy();
                        interactable.Interact();
                        
                        //clear the triggering entities on all other triggers
                        ClearTriggers();

                        audioContext.CreateSFX(configContext.gameConfig.value.sounds.worldUIButtonPress);
                        return;
                    }
                }
            }
        }
	}

    /// <summary>
    /// Destroys every trigger entity and removes the InteractCommand from players 0 and 1, so no
    /// interaction carries over into the next frame. It refills the shared entities list.
    /// </summary>
    private void ClearTriggers()
    {
        group.GetEntities(entities);

        foreach(GameEntity e in entities)
        {
            e.Destroy();
        }

        GameEntity p1 = gameContext.GetEntityWithPlayerId(0);
        if(p1.hasInteractCommand)
        {
            p1.RemoveInteractCommand();
        }

        GameEntity p2 = gameContext.GetEntityWithPlayerId(1);
        if(p2.hasInteractCommand)
        {
            p2.RemoveInteractCommand();
        }
    }

    /// <summary>
    /// Prunes only checkpoint triggers. Killed entities are collected first and removed afterwards,
    /// because the set cannot change while it is being enumerated.
    /// </summary>
    private void CheckTrigger(GameEntity e)
    {
        workingSet.Clear();

        CheckpointTrigger cp = e.trigger.value as CheckpointTrigger;

        if(cp != null)
        {
            //need to remove invalid entities
            foreach(GameEntity t in cp.triggeringEntities)
            {
                if(t.isKilled)
                {
                    workingSet.Add(t);
                }
            }

            foreach(GameEntity w in workingSet)
            {
                cp.triggeringEntities.Remove(w);
                // Set after each removal, so the last value wins. Example: two entities with one
                // killed leaves a count of 1 and false; both killed leaves 0 and true. If nobody
                // was killed, the flag is left untouched.
                e.isDestroyed = cp.triggeringEntities.Count == 0;
            }

            workingSet.Clear();
        }
    }
}
