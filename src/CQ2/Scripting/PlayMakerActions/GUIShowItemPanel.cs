/*
 * Shows an equipment item panel under the UI input state and a half pause, plays the configured
 * get-item sound, and finishes when the panel's callback fires.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory ("CatQuest")]
    public class GUIShowItemPanel : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(EquipmentItemData))]
        public FsmObject itemDataObject;
        EquipmentItemData itemData { get { return itemDataObject.RawValue as EquipmentItemData; } }

        public override void OnEnter ()
        {	
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

            Contexts.sharedInstance.gUI.gUIBase.value.ShowItem(itemData, OnComplete);

            // The sound is requested right after the panel is requested, not when the panel
            // closes. It comes from the game config's sounds.getItem entry.
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.sounds.getItem);
        }

        /// <summary>
        /// Undoes the input push and the pause from OnEnter before finishing.
        /// </summary>
        void OnComplete()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();

            Finish();
        }


    }
}
