/*
 * Queues a Pop command for the chosen input state on the input context and finishes immediately.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest-Technical")]
	public class InputPopInputState : FsmStateAction
	{
		public InputState inputState;

		public override void OnEnter()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, inputState);
			Finish();
		}
	}
}
