/*
 * Plays an emoji animation from a pooled view that follows either a player character or an NPC.
 * OnEnter pushes the None input state and a half pause. With nowait set, it undoes both and
 * finishes at once. Otherwise OnAnimationComplete undoes them and finishes. In both modes the
 * pooled view is released when the animation ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{

	[ActionCategory ("CatQuest")]
    public class GUIShowEmoji : FsmStateAction
	{
        public FsmBool useNPC;
        [HideIf("IsUsingNPC")]
		public PlayerCharacter playerCharacter;
        [HideIf("IsNotUsingNPC")]
        [ObjectType(typeof(GameEntityObjectWrapper))]
        [UIHint(UIHint.Variable)]
        public FsmObject npc;
		[RequiredField]
		[ObjectType(typeof(AnimationClip))]
		public FsmObject animationClip;
		/// <summary>
		/// Holds the pooled view from OnEnter until the animation callback. Cleanup sets it to
		/// null, so a second Cleanup does nothing.
		/// </summary>
		WorldUIEmojiViewController emojiViewController = null;
        public FsmBool nowait;

		public override void Reset ()
		{
			useNPC = false;
			playerCharacter = PlayerCharacter.Cat;
			npc = null;
			nowait = false;
		}

		public override void OnEnter ()
		{	
			GameEntity entity = GetGameEntity();

			emojiViewController = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<WorldUIEmojiViewController>();

			// The view is first placed at the entity's current position and then told to keep
			// tracking it.
			emojiViewController.transform.position = entity.position.value;
			emojiViewController.TrackGameEntity(entity);
			emojiViewController.PlayAnimation(animationClip.Value as AnimationClip, OnAnimationComplete);

			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

            // With nowait, input and pause are restored right away and the state ends while the
            // animation keeps playing.
            if(nowait.Value)
            {
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
				Contexts.sharedInstance.gameState.CreateUnpauseCommand();

				Finish();
			}
		}

		void OnAnimationComplete()
		{
            // Skipped when nowait is set, because OnEnter has already popped and unpaused, and
            // doing it twice would pop twice.
            if (!nowait.Value)
            {
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
				Contexts.sharedInstance.gameState.CreateUnpauseCommand();

				Finish();
			}
            Cleanup();
        }

		void Cleanup()
		{
			if (emojiViewController != null)
			{
				emojiViewController.Destroy();
				emojiViewController = null;
			}
		}

		/// <summary>
		/// For an NPC, the unit is looked up by the FsmObject variable's name, not by its stored
		/// value.
		/// </summary>
		GameEntity GetGameEntity()
        {
			if (IsUsingNPC())
            {
                return ScriptingUtils.GetUnitInContext(npc.Name).questUnit.entity;
            }
            else
            {
                return Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
            }
		}
        public bool IsUsingNPC() { return useNPC.Value; }
        public bool IsNotUsingNPC() { return !useNPC.Value; }
    }
}
