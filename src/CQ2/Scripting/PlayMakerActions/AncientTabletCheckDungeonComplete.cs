/*
 * Asks the AncientTabletController on this FSM's own GameObject to check whether its dungeon is
 * complete, then finishes at once.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class AncientTabletCheckDungeonComplete : ObjectiveActionBase
	{
		public override void OnEnter()
		{
			Fsm.GameObject.GetComponent<AncientTabletController>().CheckDungeonComplete();
			Finish();
		}
	}
}
