/*
 * Queues a Set command for the chosen input state on the input context and finishes immediately.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest-Technical")]
	public class InputSetInputState : FsmStateAction
	{
		public InputState inputState;

		public override void OnEnter()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, inputState);
			Finish();
		}
	}
}
