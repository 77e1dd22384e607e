/*
 * Links a dungeon sub-quest to the current quest while its portal is the objective. On enter it
 * marks the sub-quest entity as a sub-quest, parents it to the QuestController's quest, registers
 * this action as its completion listener and tracks the portal. When the sub-quest completes,
 * Cleanup detaches it and untracks the portal. The action then fires objectiveCleared and
 * finishes.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectiveDungeon : ObjectiveActionBase, IQuestCompletedListener
	{
		[RequiredField]
		public PortalTrigger portal;

		[RequiredField]
		public QuestID subQuestID;

		public FsmEvent objectiveCleared;

		public PortalID DoNotTouch_PortalID;

		private QuestEntity subQuestEntity;

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			base.OnEnter();

			QuestController questController = Fsm.GameObject.GetComponent<QuestController>();

			// The QuestController and the sub-quest entity must both exist here; each is
			// dereferenced without a check.
			subQuestEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(subQuestID);
			subQuestEntity.isSubQuest = true;
			subQuestEntity.AddQuestParent(questController.questID);
			subQuestEntity.AddQuestCompletedListener(this);

			TrackObjective(portal.transform);
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnd()
		{
			Cleanup();
		}

		//-----------------------------------------------------------------------------------------
		public void OnQuestCompleted(QuestEntity entity)
		{
			Cleanup();

			if(objectiveCleared != null)
			{
				Fsm.Event(objectiveCleared);
			}

			Finish();
		}

		//-----------------------------------------------------------------------------------------
		private void Cleanup()
		{
			// Nulling subQuestEntity after the reset means the second call, from OnQuestCompleted
			// and then OnEnd, only untracks the portal.
			if (subQuestEntity != null)
			{
				subQuestEntity.isQuestCompleted = false;
				subQuestEntity.isSubQuest = false;
				subQuestEntity.RemoveQuestParent();
				subQuestEntity.RemoveQuestCompletedListener();
				subQuestEntity = null;
			}

			UntrackObjective(portal.transform);
		}
	}
}
