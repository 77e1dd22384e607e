/*
 * A player-only trigger that creates a trigger entity in the game context when its entry
 * conditions hold, and removes that entity on exit once they no longer hold. Single-player mode
 * counts only player 0. RequiresBothPlayers needs two triggering entities; otherwise any entity is
 * enough. Attached add-ons can veto triggering through TriggerCheck and interaction through
 * InteractCheck. TriggerEnteredSystem calls IsInteractable and Interact, which dispatches
 * OnInteract.
 */
using UnityEngine;

public class Interactable : GameTrigger 
{
	public TwoPlayerModeFlags twoPlayerModeFlags;

	IInteractableAddOn[] addOns;
	
	public override void OnAwake()
	{
		filterType = TriggerFilterEnum.Player;
		
		//set the layer
		collider.gameObject.layer = Constants.Layer.Trigger;
		
		OnTriggerEnter.AddListener(Interactable_OnTriggerEnter, false);
		OnTriggerExit.AddListener(Interactable_OnTriggerExit, false);

		// Add-ons are looked up once here, so components added later are not consulted.
		addOns = GetComponents<IInteractableAddOn> ();
	}

	void OnDestroy()
	{
		// Clears the enter and exit relays when the object is destroyed, so they keep no handlers
		// pointing at it.
		OnTriggerEnter.RemoveAll (true, true);
		OnTriggerExit.RemoveAll (true, true);
	}
	
	void Interactable_OnTriggerEnter(GameEntity obj)
	{
		// Only ever applied when the player has just came out of a portal
		bool consumedFlags = false;
		if(obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
		{
			obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
			consumedFlags = true;
		}

		if(obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerInteractable))
		{
			obj.unitFlags.value &= ~UnitFlags.CannotTriggerInteractable;
			consumedFlags = true;
		}

		// A fresh portal exit uses up the flags and skips this entry entirely, so the trigger only
		// fires on a later entry.
		if (consumedFlags)
		{
			return;
		}

		bool createTrigger = false;

		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer) 
		{
			createTrigger = (obj.isPlayerControlled && obj.playerId.value == 0); 
		} 
		else if (RequiresBothPlayers ()) 
		{
			createTrigger = (triggeringEntities.Count == 2);
		} 
		else 
		{
			createTrigger = true;
		}

		if (createTrigger && addOns != null) 
		{
			// Stops at the first add-on that returns false; later add-ons are not asked.
			for(int i = 0, iMax = addOns.Length ; i < iMax && createTrigger; ++i)
			{
				createTrigger = addOns[i].TriggerCheck();
			}
		}

		// TriggerComponent has a primary index, so only one entity may hold this trigger; the
		// lookup avoids adding a second.
		if (createTrigger && Contexts.sharedInstance.game.GetEntityWithTrigger (this) == null) 
		{
			Contexts.sharedInstance.game.CreateTrigger(this);
		}
	}
	
	void Interactable_OnTriggerExit(GameEntity obj)
	{
		// Only ever required when the player has only recently came out of a portal
		if(obj.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal)) 
		{
			// Only the portal flag is cleared on exit; CannotTriggerInteractable is cleared only
			// on entry.
			obj.unitFlags.value &= ~UnitFlags.CannotTriggerPortal;
		}

		bool removeTrigger = false;
		
		if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer) 
		{
			// Removal happens once player 0 leaves, even if other entities are still inside.
			removeTrigger = !triggeringEntities.Contains(Contexts.sharedInstance.game.GetEntityWithPlayerId(0));
		} 
		else if (RequiresBothPlayers ()) 
		{
			// With both players required, losing either one removes the trigger entity.
			removeTrigger = (triggeringEntities.Count < 2);
		} 
		else 
		{
			removeTrigger = (triggeringEntities.Count == 0);
		}

		if(removeTrigger && Contexts.sharedInstance.game.GetEntityWithTrigger(this) != null)
		{
			Contexts.sharedInstance.game.RemoveTrigger (this);
		}
	}

	public bool IsInteractable()
	{
		// With no add-ons the result is true; otherwise the loop stops at the first InteractCheck
		// that returns false.
		bool isInteractable = true;

		if (addOns != null) 
		{
			for(int i = 0, iMax = addOns.Length ; i < iMax && isInteractable; ++i)
			{
				isInteractable = addOns[i].InteractCheck();
			}
		}

		return isInteractable;
	}

	public void Interact()
	{
		OnInteract.Dispatch ();
	}

	public bool RequiresBothPlayers()
	{
		return twoPlayerModeFlags == TwoPlayerModeFlags.RequiresBothPlayers;
	}

	public Sigtrap.Relays.Relay OnInteract = new Sigtrap.Relays.Relay();
}
