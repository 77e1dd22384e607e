/*
 * Shows a localized instruction and keeps it in step with the input device. On entry it shows the
 * text, finishes, and subscribes to input-system-type changes; each change hides and re-shows the
 * panel, and exit unsubscribes. Through the CQFsmStateAction hooks, the panel is shown on load and
 * resume and hidden on end and pause. Touch input uses the iOS data set; other input uses the main
 * message and term, with a button hint when enabled.
 */
using System;
using CatQuest;
using CatQuest.Data;
using HutongGames.PlayMaker;
using JetBrains.Annotations;
using Rewired;
using UnityEngine;

namespace CQ2.Scripting.PlayMakerActions
{
    [ActionCategory("CatQuest")]
    public class GUIPlatformSpecificShowInstructionPanel : CQFsmStateAction, IAnyInputSystemTypeListener
    {
        /// <summary>
        /// One text set for a device: term is passed to TranslateOrDefault as the key and message
        /// as the default.
        /// </summary>
        [Serializable]
        public class Data
        {
            [UIHint(UIHint.TextArea)]
            public string message;
            public string term;
        }

        [RequiredField]
        [UIHint(UIHint.TextArea)]
        public FsmString message;
        public FsmString term;

        /// <summary>
        /// When set, the text goes to the tutorial instruction panel together with actionId;
        /// otherwise actionId is hidden in the editor.
        /// </summary>
        public FsmBool usesButtonHint;
        [HideIf("NotUsesButtonHint")]
        public FsmInt actionId;

        public Data PS4;
        public Data Switch;
        public Data XboxOne;
        public Data iOS;
        public Data Android;
        public Data PC;
        public Data tvOS;

        /// <summary>
        /// Finish comes before subscribing, so the action completes at once while the listener
        /// stays registered until OnExit removes it.
        /// </summary>
        public override void OnEnter()
        {
            Show();
            Finish();

            Contexts.sharedInstance.input.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        }

        public override void OnExit()
        {
            Contexts.sharedInstance.input.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
        }

        public override void OnLoad()
        {
            Show();
        }

        private void Show()
        {
            Data platformSpecificData = PickPlatformSpecificData();
            // Touch input replaces the platform choice with the iOS set whatever the platform, and
            // the button hint is not used.
            if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch)
            {
                platformSpecificData = iOS;
                Contexts.sharedInstance.gUI.gUIBase.value.ShowInstruction(LocalizationHelper.TranslateOrDefault(platformSpecificData.term, platformSpecificData.message));
                return;
            }
            // For non-touch input, the main message and term are shown.
            if (usesButtonHint.Value)
            {
                Contexts.sharedInstance.gUI.gUIBase.value.ShowTutorialInstruction(LocalizationHelper.TranslateOrDefault(term.Value, message.Value), actionId.Value);
                return;
            }
            Contexts.sharedInstance.gUI.gUIBase.value.ShowInstruction(LocalizationHelper.TranslateOrDefault(term.Value, message.Value));
        }

        private void Hide()
        {
            Contexts.sharedInstance.gUI.gUIBase.value.HideInstruction();
        }

        public override void OnEnd()
        {
            Hide();
        }

        public override void OnPause()
        {
            Hide();
        }

        public override void OnResume()
        {
            Show();
        }

        /// <summary>
        /// Maps the configured platform to its data set; any platform not listed falls through to
        /// the controller check.
        /// </summary>
        private Data PickPlatformSpecificData()
        {
            switch (Contexts.sharedInstance.config.platform.value)
            {
                case Platform.PS4:
                    return PS4;
                case Platform.Switch:
                    return Switch;
                case Platform.XboxOne:
                    return XboxOne;
                case Platform.iOS:
                    return iOS;
                case Platform.Android:
                    return Android;
                case Platform.tvOS:
                    return tvOS;
                default:
                    return PickPCControllerSpecificData();
            }
        }

        private Data PickPCControllerSpecificData()
        {
            // Only Rewired player 0 is considered.
            Player player = ReInput.players.GetPlayer(0);
            Controller controller = player.controllers.GetLastActiveController();
            // With no last active controller, the first joystick is used, then the keyboard, and
            // otherwise none.
            if (controller == null)
            {
                if (player.controllers.joystickCount > 0)
                    controller = player.controllers.Joysticks[0];
                else
                    controller = player.controllers.hasKeyboard ? player.controllers.Keyboard as Controller : null;
            }
            // A joystick whose hardware GUID matches the PS4 map in the glyph settings selects
            // PS4. Any other joystick selects XboxOne, and a keyboard or no controller selects PC.
            if (controller != null && controller.type == ControllerType.Joystick)
            {
                Guid hardwareTypeGuid = controller.hardwareTypeGuid;
                if (hardwareTypeGuid == SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.PS4ControllerMap.Guid)
                    return PS4;
                return XboxOne;
            }
            return PC;
        }

        /// <summary>
        /// Looked up by name from the HideIf attribute on actionId.
        /// </summary>
        public bool NotUsesButtonHint() => !usesButtonHint.Value;

        /// <summary>
        /// Hiding before showing refreshes the panel when input changes type, for example from
        /// touch to a gamepad, so the text for the new type appears.
        /// </summary>
        public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
        {
            Hide();
            Show();
        }
    }
}
