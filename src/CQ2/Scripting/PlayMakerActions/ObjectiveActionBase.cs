/*
 * Base for objective actions that forwards tracking requests to a QuestController on the FSM's
 * GameObject. Both helpers do nothing when no such component exists.
 */
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
	public class ObjectiveActionBase : CQFsmStateAction
	{
		public bool hideTrackers;
		public bool hideMonsterTrackers;

		protected void TrackObjective(Transform transform, bool hideInView = false)
		{
			QuestController controller = Fsm.GameObject.GetComponent<QuestController>();
			// hideTrackers blocks only tracking. Untracking still goes through, so anything
			// tracked earlier is always cleared.
			if(controller != null && hideTrackers == false)
			{
				controller.TrackObjective(transform, hideInView);
			}
		}

		protected void UntrackObjective(Transform transform)
		{
			QuestController controller = Fsm.GameObject.GetComponent<QuestController>();
			if(controller != null)
			{
				controller.UntrackObjective(transform);
			}
		}
	}
}
