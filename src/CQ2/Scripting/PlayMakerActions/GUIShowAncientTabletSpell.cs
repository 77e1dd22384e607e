/*
 * Shows one localized message that names a spell in its description colour, together with the
 * spell's icon. The panel shows under the UI input state and a half pause, and OnComplete pops and
 * unpauses before calling Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using I2.Loc;
using CQ2.Scripting;
using CatQuest.Data;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory ("CatQuest")]
    public class GUIShowAncientTabletSpell : FsmStateAction
    {
        [RequiredField]
        [ObjectType(typeof(SpellData))]
        public FsmObject spellDataObject;
        SpellData spellData { get { return spellDataObject.RawValue as SpellData; } }

        /// <summary>
        /// A single-element array that is reused and overwritten on each OnEnter, since ShowMessage
        /// takes an array.
        /// </summary>
        string[] message = new string[1];

        public override void OnEnter ()
        {
            // ToHtmlStringRGB gives six hex digits without alpha or a leading '#'. It becomes
            // format argument {0}, and the spell name becomes {1}.
            string color = ColorUtility.ToHtmlStringRGB(spellData.GetSpellDescriptionColor());
            string spellName = LocalizationHelper.GetSpellName(spellData);

            // For right-to-left languages, the formatted translation is passed through
            // RTLSupport.FixRTL and then I2Utils.ReverseText. The left-to-right branch formats the
            // generated ScriptLocalization string directly.
            if (LocalizationHelper.IsRightToLeft)
            {
                string reverseWithoutRTL = string.Format(LocalizationManager.GetTranslation("Script/ANCIENTTABLET_GIVESPELL_FORMAT"), color, spellName);

                string reverseRTL = RTLTMPro.RTLSupport.FixRTL(reverseWithoutRTL, true, true, false);

                message[0] = I2Utils.ReverseText(reverseRTL);
            }
            else
            {
                message[0] = string.Format(ScriptLocalization.Script.ANCIENTTABLET_GIVESPELL_FORMAT, color, spellName);
            }

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage(message, OnComplete, spellData.icon);
        }

        void OnComplete()
        {
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
            Contexts.sharedInstance.gameState.CreateUnpauseCommand();
            Finish();
        }
    }
}
