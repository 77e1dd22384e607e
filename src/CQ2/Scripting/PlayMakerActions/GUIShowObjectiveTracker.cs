/*
 * Shows or hides the objective trackers based on showTrackers, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowObjectiveTracker : FsmStateAction
	{
        public FsmBool showTrackers;

        public override void OnEnter ()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(showTrackers.Value);

			Finish ();
		}
	}
}
