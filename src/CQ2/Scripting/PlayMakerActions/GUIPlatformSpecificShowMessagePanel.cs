/*
 * Shows a message panel whose text and image come from a per-platform Data block, and finishes the
 * state only when the panel reports completion. OnEnter pushes the UI input state and a half
 * pause, then picks a block with PickPlatformSpecificData. That method hands Windows and unlisted
 * platforms to PickPCControllerSpecificData, which chooses by the last active controller. Touch
 * input then overrides the choice with the iOS block. OnComplete pops the input state and unpauses
 * before calling Finish, so the push and pause in OnEnter must stay paired with it.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using CQ2.Scripting;

namespace CQ2.Scripting.PlayMakerActions
{
	
	[ActionCategory ("CatQuest")]
    public class GUIPlatformSpecificShowMessagePanel :  FsmStateAction
	{
		[RequiredField]
		[UIHint(UIHint.TextArea)]
		public FsmString message;

        public FsmString term;

        /// <summary>
        /// On non-touch input, true shows a single tutorial message built from message and term
        /// together with actionId, instead of the platform block's messages.
        /// </summary>
        public FsmBool usesButtonHint;  // whether to use button hint implementation
        /// <summary>
        /// NotUsesButtonHint drives this attribute, so actionId only appears in the inspector when
        /// usesButtonHint is on.
        /// </summary>
        [HideIf("NotUsesButtonHint")]
        public FsmInt actionId;

        /// <summary>
        /// messages and terms are parallel arrays matched by index. A terms array shorter than
        /// messages leaves the extra messages with an empty term.
        /// </summary>
        [System.Serializable]
        public class Data
        {
            public Sprite image;

            [ArrayEditor(HutongGames.PlayMaker.VariableType.String, "", 0, 1), UIHint(UIHint.TextArea)]
            public string[] messages;

            public string[] terms;
        }

        public Data PS4;
        public Data Switch;
        public Data XboxOne;
        public Data iOS;
        public Data Android;
        public Data PC;
        public Data tvOS;

		public override void OnEnter ()
		{	
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

            Data platformSpecificData = PickPlatformSpecificData();
            // Touch input wins over the platform setting, so any touch-controlled build uses the
            // iOS block.
            bool isTouchControls = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch;
            if (isTouchControls)
            {
                platformSpecificData = iOS;
            }

            // Example: with 3 messages and 1 term, message 0 is translated with terms[0], and
            // messages 1 and 2 go to TranslateOrDefault with an empty term and themselves as the
            // default.
            string[] messages = new string[platformSpecificData.messages.Length];
            for (int index = 0; index < platformSpecificData.messages.Length; index++)
            {
                string term = index < platformSpecificData.terms.Length ? platformSpecificData.terms[index] : string.Empty;
                messages[index] = LocalizationHelper.TranslateOrDefault(term, platformSpecificData.messages[index]);
            }

            if (isTouchControls) // always just message
            {
                Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage(messages, OnComplete, platformSpecificData.image);
            }
            else
            {
                // The button-hint path ignores the platform block's messages array and takes only
                // its image.
                if (usesButtonHint.Value)
                {
                    string[] tutorialMessages = new string[] { LocalizationHelper.TranslateOrDefault(term.Value, message.Value) };
                    Contexts.sharedInstance.gUI.gUIBase.value.ShowTutorialMessage(tutorialMessages, actionId.Value, OnComplete, platformSpecificData.image);
                }
                else
                {
                    Contexts.sharedInstance.gUI.gUIBase.value.ShowMessage(messages, OnComplete, platformSpecificData.image);
                }
            }
        }

        void OnComplete()
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
			Contexts.sharedInstance.gameState.CreateUnpauseCommand();
			Finish ();
		}

        /// <summary>
        /// Windows and any platform without its own case fall through to controller detection.
        /// </summary>
        Data PickPlatformSpecificData()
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
                case Platform.Windows:
                default:
                    return PickPCControllerSpecificData();
            }
        }

        /// <summary>
        /// Works from Rewired player 0. It tries the last active controller first, then the first
        /// joystick, then the keyboard if present, and otherwise null. A joystick whose hardware
        /// GUID equals the PS4 controller map's GUID returns the PS4 block, and any other joystick
        /// returns XboxOne. A keyboard or null controller returns PC.
        /// </summary>
        Data PickPCControllerSpecificData()
        {
            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            Rewired.Controller controller = player.controllers.GetLastActiveController();
            if (controller == null)
            {
                if (player.controllers.joystickCount > 0)
                {
                    controller = player.controllers.Joysticks[0];
                }
                else
                {
                    controller = player.controllers.hasKeyboard ? player.controllers.Keyboard : null;
                }
            }
            if (controller != null && controller.type == Rewired.ControllerType.Joystick)
            {
                System.Guid controllerGuid = controller.hardwareTypeGuid;
                if (controllerGuid == SingletonScriptableObject<CatQuest.Data.ControllerGlyphs>.Instance.PS4ControllerMap.Guid)
                {
                    return PS4;
                }

                // otherwise default to Xbox for controller
                return XboxOne;
            }

            return PC;
        }
        /// <summary>
        /// Used by the HideIf attribute on actionId.
        /// </summary>
        public bool NotUsesButtonHint() { return !usesButtonHint.Value; }
    }
}
