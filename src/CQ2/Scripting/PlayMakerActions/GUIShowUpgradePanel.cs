/*
 * Opens the upgrade panel of the chosen type and finishes immediately.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowUpgradePanel : FsmStateAction
	{
		public UpgradePanelType paneltype;
        
		public override void OnEnter ()
		{
			Contexts.sharedInstance.gUI.gUIBase.value.ShowUpgradePanel(paneltype);
			
			Finish ();
		}
	}
}
