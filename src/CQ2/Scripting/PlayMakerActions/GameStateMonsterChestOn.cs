/*
 * Turns the monster chest state on through ScriptingUtils when the state is entered and again when
 * OnLoad runs; entering finishes immediately.
 */
using CatQuest.Data;
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class GameStateMonsterChestOn : CQFsmStateAction
	{
		public override void OnEnter()
		{
			ScriptingUtils.MonsterChestOn();
			Finish();
		}

		public override void OnLoad()
		{
			ScriptingUtils.MonsterChestOn();
		}
	}
}
