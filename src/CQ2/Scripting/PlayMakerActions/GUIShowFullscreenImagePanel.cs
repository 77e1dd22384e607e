/*
 * Hands a sprite to the fullscreen image panel with a scale, a duration and a DOTween ease, then
 * finishes immediately without waiting for the panel.
 */
using UnityEngine;
using RotaryHeart.Lib.SerializableDictionary;
using HutongGames.PlayMaker;
using DG.Tweening;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowFullscreenImagePanel : FsmStateAction
	{
		public Sprite sprite;

        public FsmFloat scale;
        public FsmFloat duration;
        public Ease ease;

        /// <summary>
        /// Defaults: scale 1.1, duration 5 seconds, InOutSine ease, and no sprite.
        /// </summary>
        public override void Reset()
        {
            sprite = null;
            scale = 1.1f;
            duration = 5.0f;
            ease = Ease.InOutSine;
        }

        public override void OnEnter ()
		{
            Contexts.sharedInstance.gUI.gUIBase.value.ShowFullscreenImagePanel(sprite, scale.Value, duration.Value, ease);

            Finish ();
		}
	}
}
