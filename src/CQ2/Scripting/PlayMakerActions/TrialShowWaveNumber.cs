/*
 * Shows the current trial wave number, flags the last wave, and finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class TrialShowWaveNumber : FsmStateAction
	{
        public FsmInt currentWave;
		public FsmInt numberOfWaves;

		public override void OnEnter ()
		{
			// Example: wave 3 of 3 gives true, and wave 2 of 3 gives false.
			bool isLast = currentWave.Value == numberOfWaves.Value;
			Contexts.sharedInstance.gUI.gUIBase.value.ShowTrialWaveNumber(currentWave.Value, isLast);
			
			Finish ();
		}
	}
}
