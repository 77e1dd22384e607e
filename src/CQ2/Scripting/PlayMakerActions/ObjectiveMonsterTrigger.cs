/*
 * Clears an objective when a monster with the given UnitData enters or leaves a trigger that only
 * reacts to monsters, depending on activationType. Awake deactivates the trigger. OnEnter
 * activates it, subscribes one cached delegate to the chosen event and tracks it. Cleanup runs on
 * exit, end and clear; it deactivates the trigger, removes the delegate from the same event and
 * untracks.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectiveMonsterTrigger : ObjectiveActionBase
	{
		public FsmEvent objectiveCleared;

		[RequiredField]
		public GameTrigger trigger;

		public TriggerActivationEnum activationType;
		public UnitData unitData;

		//-----------------------------------------------------------------------------------------
		public override void Reset()
		{
			objectiveCleared = null;
			trigger = null;
			activationType = TriggerActivationEnum.Enter;
		}

		//-----------------------------------------------------------------------------------------
		public override void Awake()
		{
			trigger.Deactivate();
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			base.OnEnter();
			trigger.filterType = TriggerFilterEnum.Monster;
			trigger.Activate();
			// Only Enter and Exit attach a listener; any other activationType value leaves the
			// trigger active with no handler.
			switch (activationType)
			{
			case TriggerActivationEnum.Enter:
				trigger.OnTriggerEnter.AddListener(TriggerDelegate);
				break;
			case TriggerActivationEnum.Exit:
				trigger.OnTriggerExit.AddListener(TriggerDelegate);
				break;
			}

			TrackObjective(trigger.transform);
		}

		//-----------------------------------------------------------------------------------------
		public override void OnExit()
		{
			Cleanup();
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnd()
		{
			Cleanup();
		}

		/// <summary>
		/// Built once, so the same delegate instance is added in OnEnter and removed in Cleanup.
		/// </summary>
		private System.Action<GameEntity> _triggerDelegate;
		private System.Action<GameEntity> TriggerDelegate
		{
			get
			{
				if (_triggerDelegate == null) _triggerDelegate = OnTrigger;
				return _triggerDelegate;
			}
		}
		
		//-----------------------------------------------------------------------------------------
		private void OnTrigger(GameEntity triggeringEntity)
		{
			// Compares the entity's unit data with unitData using ==; other monsters crossing the
			// trigger are ignored.
			if (triggeringEntity.unit.data == unitData)
			{
				ObjectiveCleared();
			}
		}

		//-----------------------------------------------------------------------------------------
		private void ObjectiveCleared()
		{
			// Cleaning up first deactivates the trigger, so no further monster can clear the
			// objective during the transition.
			Cleanup();

			if (objectiveCleared != null)
			{
				Fsm.Event(objectiveCleared);
			}

			Finish();
		}

		//-----------------------------------------------------------------------------------------
		private void Cleanup()
		{
			trigger.Deactivate();
			// Must match the switch in OnEnter; if activationType changes while the state is
			// active, the delegate is removed from the wrong event.
			switch (activationType)
			{
			case TriggerActivationEnum.Enter:
				trigger.OnTriggerEnter.RemoveListener(TriggerDelegate);
				break;
			case TriggerActivationEnum.Exit:
				trigger.OnTriggerExit.RemoveListener(TriggerDelegate);
				break;
			}

			UntrackObjective(trigger.transform);
		}
	}
}
