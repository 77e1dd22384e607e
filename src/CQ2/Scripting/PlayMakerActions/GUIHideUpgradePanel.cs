/*
 * Hides the upgrade panel on entry and again through the Load hook, finishing immediately; unlike
 * the instruction variant, it does nothing on resume.
 */
using HutongGames.PlayMaker;
using CatQuest;
using CatQuest.Data;
using JetBrains.Annotations;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class GUIHideUpgradePanel : CQFsmStateAction
    {
        public override void OnEnter()
        {
            Hide();
            Finish();
        }

        public override void OnLoad()
        {
            Hide();
        }

        private void Hide()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideUpradePanel();
        }
    }
}
