/*
 * Turns the monster chest state off through ScriptingUtils when the state is entered and again
 * when OnLoad runs; entering finishes immediately.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateMonsterChestOff : CQFsmStateAction
	{
		public override void OnEnter()
		{
			ScriptingUtils.MonsterChestOff();
			Finish();
		}

		public override void OnLoad()
		{
			ScriptingUtils.MonsterChestOff();
		}
	}
}
