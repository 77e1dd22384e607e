/*
 * Queues a Push command for the chosen input state on the input context and finishes immediately.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest-Technical")]
	public class InputPushInputState : FsmStateAction
	{
		public InputState inputState;

		public override void OnEnter()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, inputState);
			Finish();
		}
	}
}
