/*
 * Shows a cave title and finishes at once, without waiting for the title to go away. The title is
 * the localized scene title when useSceneData is set, and otherwise the text field translated by
 * term.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{
	[ActionCategory ("CatQuest")]
    public class GUIShowCaveTitle : FsmStateAction
	{
        /// <summary>
        /// Picks the title source. The HideIf helpers below show only the fields that the chosen
        /// source reads.
        /// </summary>
        public FsmBool useSceneData;
        [HideIf("IsNotUseSceneData")]
        public CatQuest.Data.SceneData sceneData;
        [HideIf("IsUseSceneData")]
        public FsmString text;
        [HideIf("IsUseSceneData")]
        public FsmString term;

		public override void OnEnter ()
		{	
            string title;
            if (useSceneData.Value)
            {
                title = LocalizationHelper.GetSceneTitle(sceneData);
            }
            else
            {
                title = LocalizationHelper.TranslateOrDefault(term.Value, text.Value);
            }

			Contexts.sharedInstance.gUI.gUIBase.value.ShowCaveTitle(title);

			Finish ();
		}

        public bool IsUseSceneData() { return useSceneData.Value; }
        public bool IsNotUseSceneData() { return !IsUseSceneData(); }
    }
}
