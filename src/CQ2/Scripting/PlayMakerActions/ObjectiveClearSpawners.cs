/*
 * Completes an objective once every listed spawner reports that it has been cleared. On enter it
 * subscribes to each spawner, refills the matching game entity's count, flags that entity for the
 * quest and tracks it. Each clear callback unsubscribes its spawner and bumps a counter. When the
 * counter reaches the array length, the action cleans up, fires objectiveCleared and finishes.
 * Optional objectives finish at once, but their listeners stay attached until exit or end runs
 * Cleanup.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectiveClearSpawners : ObjectiveActionBase
	{
		[ArrayEditor(typeof(UnitSpawner), "", 0, 1, 65536)]
		public FsmArray spawners;

		[HideIf("IsOptional")]
		public FsmEvent objectiveCleared;

		public FsmBool optional;

		/// <summary>
		/// Number of spawners cleared since the last OnEnter; it is compared with spawners.Length.
		/// </summary>
		private int spawnersCleared;

		//-----------------------------------------------------------------------------------------
		public override void Reset()
		{
			spawners = null;
			objectiveCleared = null;
			optional = false;
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			base.OnEnter();
			foreach (UnitSpawner spawner in spawners.objectReferences)
			{
				spawner.OnSpawnerCleared.AddListener(Spawner_OnSpawnerCleared);
				GameEntity entity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
				
				// Restarts the entity's remaining count from the spawner's configured unit count,
				// cast to int, so each entry begins from a full spawner.
				entity.spawner.currentCount = (int)spawner.UnitCount;
				entity.isActiveForQuest = true;
				entity.isOptional = optional.Value;
				entity.isHideMonsterTracker = hideMonsterTrackers;

				TrackObjective(spawner.transform, true);
			}

			// Restarts at zero on every entry, so re-entering the state needs every spawner
			// cleared again.
			spawnersCleared = 0;

			// An optional objective lets the FSM move on right away and never needs
			// objectiveCleared, which is why that field is hidden for it.
			if (optional.Value)
			{
				Finish();
			}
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

		//-----------------------------------------------------------------------------------------
		private void Cleanup()
		{
			// Clears the quest flag on every entity and untracks every spawner, including spawners
			// that already unsubscribed themselves when cleared.
			foreach (UnitSpawner spawner in spawners.objectReferences)
			{
				spawner.OnSpawnerCleared.RemoveListener(Spawner_OnSpawnerCleared);
				GameEntity entity = Contexts.sharedInstance.game.GetEntityWithSpawner(spawner);
				entity.isActiveForQuest = false;
				UntrackObjective(spawner.transform);
			}
		}

		//-----------------------------------------------------------------------------------------
		private void Spawner_OnSpawnerCleared(UnitSpawner spawner)
		{
			// Unsubscribing on its own clear means each spawner counts at most once per entry.
			spawner.OnSpawnerCleared.RemoveListener(Spawner_OnSpawnerCleared);
			UntrackObjective(spawner.transform);
			spawnersCleared++;
			// Example: with three spawners, the third clear makes spawnersCleared 3, which equals
			// Length and triggers completion.
			if (spawnersCleared == spawners.Length)
			{
				AllSpawnersCleared();
			}
		}

		//-----------------------------------------------------------------------------------------
		private void AllSpawnersCleared()
		{
			Cleanup();
			if (objectiveCleared != null)
			{
				Fsm.Event(objectiveCleared);
			}
			Finish();
		}

		/// <summary>
		/// Named by the HideIf attribute on objectiveCleared, so the inspector hides that event
		/// while the objective is optional.
		/// </summary>
		public bool IsOptional()
		{
			return optional.Value;
		}
	}
}
