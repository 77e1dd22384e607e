/*
 * Runs a sub-quest inside a pushed scene and returns to the parent scene when it completes. On
 * enter it links the sub-quest to this FSM's quest, listens for its completion, stops the
 * background music and pushes the scene. On completion it detaches the sub-quest, half-pauses the
 * game, listens for the end of the exit transition and pops the scene. When the exit transition
 * ends, it listens for the enter transition, teleports both players, fires objectiveCleared and
 * finishes. The pause lifts once the enter transition ends.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectiveSubscene : CQFsmStateAction, IQuestCompletedListener, ITransitionExitEndedListener, ITransitionEnterEndedListener
	{
		[RequiredField]
		public SceneData sceneData;

		[RequiredField]
		public CameraTransitionData transitionData;

		public CameraTransitionData exitTransitionData;

		[RequiredField]
		public QuestID subQuestID;

		[RequiredField]
		public TeleportPoint completionSpawnPoint;

		public FsmEvent objectiveCleared;

		private QuestEntity subQuestEntity;

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			base.OnEnter();

			QuestController questController = Fsm.GameObject.GetComponent<QuestController>();

			// The sub-quest entity and the QuestController must both exist; neither is checked for
			// null.
			subQuestEntity = Contexts.sharedInstance.quest.GetEntityWithQuestID(subQuestID);
			subQuestEntity.isSubQuest = true;
			subQuestEntity.AddQuestParent(questController.questID);
			subQuestEntity.AddQuestCompletedListener(this);

			Contexts.sharedInstance.audio.StopBGM(0.5f);
			Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Push, sceneData, transitionData);
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnd()
		{
			Cleanup();
		}

		//-----------------------------------------------------------------------------------------
		private void Cleanup()
		{
			// The null guard and the reset of subQuestEntity keep the reset from repeating when
			// OnQuestCompleted and OnEnd both call Cleanup.
			if (subQuestEntity != null)
			{
				subQuestEntity.isQuestCompleted = false; //	Disable
				subQuestEntity.isSubQuest = false;
				subQuestEntity.RemoveQuestParent();
				subQuestEntity.RemoveQuestCompletedListener();
				subQuestEntity = null;
			}
		}

		//-----------------------------------------------------------------------------------------
		public void OnQuestCompleted(QuestEntity entity)
		{
			Cleanup();

			// Registered before the pop is requested, so the end of the exit transition cannot be
			// missed.
			Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

			CameraTransitionData pop = transitionData;
			// exitTransitionData is optional; without it, the pop reuses the transition used for
			// the push.
			if (exitTransitionData != null)
			{
				pop = exitTransitionData;
			}
			Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Pop, null, pop);
		}

		//-----------------------------------------------------------------------------------------
		public void OnTransitionExitEnded(FrameworkEntity entity)
		{
			// Swapping listeners here is what later lifts the pause, since OnTransitionEnterEnded
			// is only registered once the exit transition has ended.
			Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this, true);
			Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);

			// Player 0 goes to p1 and player 1 to p2, each with its own facing, while the screen
			// is between the exit and enter transitions.
			ScriptingUtils.Teleport(ScriptingUtils.GetPlayerEntity(0), completionSpawnPoint.p1.position, completionSpawnPoint.p1facing);
			ScriptingUtils.Teleport(ScriptingUtils.GetPlayerEntity(1), completionSpawnPoint.p2.position, completionSpawnPoint.p2facing);

			if (objectiveCleared != null)
			{
				Fsm.Event(objectiveCleared);
			}

			// The action finishes here, but the listener added above still receives the
			// enter-ended callback that sends the unpause command.
			Finish();
		}

		//-----------------------------------------------------------------------------------------
		public void OnTransitionEnterEnded(FrameworkEntity entity)
		{
			Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this, true);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
		}
	}
}
