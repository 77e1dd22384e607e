/*
 * Finishes when any one of the listed portal triggers is interacted with. Every portal is
 * subscribed and tracked on enter. The first interaction, or the state ending, unsubscribes and
 * untracks all of them.
 */
using HutongGames.PlayMaker;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory("CatQuest")]
	public class ObjectivePortal : ObjectiveActionBase
	{
		[ArrayEditor(typeof(PortalTrigger), "", 0, 1, 65536)]
		public FsmArray portalTriggers;

		//-----------------------------------------------------------------------------------------
		public override void OnEnter()
		{
			base.OnEnter();

			foreach (PortalTrigger portalTrigger in portalTriggers.objectReferences)
			{
				portalTrigger.OnInteract.AddListener(OnInteract);
				TrackObjective(portalTrigger.transform);
			}
		}

		//-----------------------------------------------------------------------------------------
		public override void OnEnd()
		{
			Cleanup();
		}

		//-----------------------------------------------------------------------------------------
		private void OnInteract()
		{
			// Cleanup before Finish removes the handler from every portal, so a second portal
			// interaction does nothing.
			Cleanup();
			Finish();
		}

		//-----------------------------------------------------------------------------------------
		private void Cleanup()
		{
			foreach (PortalTrigger portalTrigger in portalTriggers.objectReferences)
			{
				portalTrigger.OnInteract.RemoveListener(OnInteract);
				UntrackObjective(portalTrigger.transform);
			}
		}
	}
}
