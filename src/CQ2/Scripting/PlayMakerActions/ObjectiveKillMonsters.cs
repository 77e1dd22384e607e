/*
 * Counts monster kills reported by one UnitSpawner and clears the objective when the count reaches
 * the target. OnEnter tracks the spawner through the FSM's QuestController, resets counted to zero
 * and subscribes to kills. OnExit unsubscribes and untracks.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectiveKillMonsters : FsmStateAction
	{
		[RequiredField]
		[ObjectType(typeof(UnitSpawner))]
		public FsmObject unitSpawner;

		public FsmInt count;
		public FsmInt counted;
		public FsmEvent objectiveCleared;

		/// <summary>
		/// Cached on enter so OnExit untracks through the same controller that tracked the spawner.
		/// </summary>
		private QuestController controller;

		//-------------------------------------------------
		private UnitSpawner spawner
		{
			get { return unitSpawner.RawValue as UnitSpawner; }
		}

		//-----------------------------------------------------------------------------------------
		public override void Reset()
		{
			unitSpawner = null;
			count = 0;
			counted = 0;
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			controller = Fsm.GameObject.GetComponent<QuestController>();
			controller.TrackObjective(spawner.transform);
			counted.Value = 0;
			spawner.OnMonsterKilled.AddListener(Spawner_OnMonsterKilled);
		}

		//-----------------------------------------------------------------------------------------
		public override void OnExit()
		{
			spawner.OnMonsterKilled.RemoveListener(Spawner_OnMonsterKilled);
			controller.UntrackObjective(spawner.transform);
		}

		//-----------------------------------------------------------------------------------------
		private void Spawner_OnMonsterKilled(UnitSpawner spawner)
		{
			counted.Value++;
			// Equality test: with count 5, the fifth kill fires objectiveCleared and finishes. A
			// count of 0 or less is never matched, because counted is at least 1 after any kill.
			if(counted.Value == count.Value)
			{
				if(objectiveCleared != null)
				{
					Fsm.Event(objectiveCleared);
				}
				Finish();
			}
		}
	}
}
