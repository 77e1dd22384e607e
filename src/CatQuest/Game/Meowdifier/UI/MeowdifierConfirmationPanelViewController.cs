/*
 * A yes/no confirmation panel that lists the enabled meowdifier flags and, when asked, a Mew Game
 * Plus level. Initialize hooks the two buttons. SetData fills the listing. Callers register
 * through AddConfirmationCallback, and Show opens the panel and the cursor. A left click or a
 * Submit/Cancel action from ProcessInput stores the result, hides the panel, sends the result to
 * the listeners and then clears them, so callers must register again for each confirmation. In
 * two-player mode, a set listeningPlayerID makes input from the other player be ignored.
 */
using CatQuest.Data;
using DG.Tweening;
using Entitas;
using Gardaro.Loaders.UI;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CatQuest.Game.Meowdifier.UI
{
    public class MeowdifierConfirmationPanelViewController : BasePanelViewController
    {
        #region Callbacks
        /// <summary>
        /// Listeners are added without clean-up on dispatch; Dispatch clears them all with
        /// RemoveAll after each answer.
        /// </summary>
        private Relay<bool> confirmationCallback = new Relay<bool>();
        #endregion Callbacks

        #region SerializedFields
        [SerializeField] private Button yesButton;
        [SerializeField] private Button noButton;

        [SerializeField] private SoundData yesSFX;
        [SerializeField] private SoundData noSFX;

        [SerializeField] private MeowdifierListing mewGameModListing;

        [Header("[ Mew Game Plus ]")]
        [SerializeField] private GameObject mewGamePlusGroup;
        [SerializeField] private TextMeshProUGUI plusLevel;
        #endregion SerializedFields

        #region Fields
        private MewGameFlags currentInitFlags;

        /// <summary>
        /// Holds the last answer; Submit and Cancel set it just before Dispatch reads it.
        /// </summary>
        private bool result;

        /// <summary>
        /// -1 means no player filter and no player override for the button hints.
        /// </summary>
        private int listeningPlayerID;

        /// <summary>
        /// Set by the most recent AddConfirmationCallback call and kept until a later call changes
        /// it.
        /// </summary>
        private bool muteButtonSounds;
        private ButtonHint[] buttonHints;
        #endregion Fields

        private void Awake()
        {
            // Passing true also collects hints on inactive children.
            buttonHints = GetComponentsInChildren<ButtonHint>(true);
        }

        #region Init and Configuration
        public void Initialize()
        {
            // The panel starts hidden and non-interactive; Show later re-enables the canvas.
            baseCanvas.enabled = false;
            baseCanvasGroup.alpha = 0f;
            baseCanvasGroup.interactable = false;

            yesButton.OnPointerClickAsRelay().AddListener(yesButton_OnPointerClick);
            noButton.OnPointerClickAsRelay().AddListener(noButton_OnPointerClick);
        }

        public void Teardown()
        {
            // Removes the same two handlers that Initialize added.
            yesButton.OnPointerClickAsRelay().RemoveListener(yesButton_OnPointerClick);
            noButton.OnPointerClickAsRelay().RemoveListener(noButton_OnPointerClick);
        }

        /// <summary>
        /// A negative mewGamePlusLevels hides the plus group; for example, 2 shows the group with
        /// "+2".
        /// </summary>
        public void SetData(MewGameFlags enabledFlags, int mewGamePlusLevels = -1, int listeningPlayerID = -1)
        {
            this.listeningPlayerID = listeningPlayerID;
            mewGameModListing.SetData(enabledFlags);

            mewGamePlusGroup.gameObject.SetActive(mewGamePlusLevels >= 0);
            plusLevel.text = $"+{mewGamePlusLevels}";
        }
        #endregion Init and Configuration

        #region Call-backs
        private void yesButton_OnPointerClick(PointerEventData pointerEventData)
        {
            // Only left clicks answer; right and middle clicks are ignored.
            if (pointerEventData.button == PointerEventData.InputButton.Left)
            {
                Submit();
            }
        }
        private void noButton_OnPointerClick(PointerEventData pointerEventData)
        {
            if (pointerEventData.button == PointerEventData.InputButton.Left)
            {
                Cancel();
            }
        }
        #endregion Call-backs

        private void Dispatch()
        {
            confirmationCallback.Dispatch(result);
            // After an answer no listeners remain, so a second Submit or Cancel dispatches to
            // nobody.
            confirmationCallback.RemoveAll();
        }

        public override void Show()
        {
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);

            baseCanvas.enabled = true;

            Contexts.sharedInstance.input.ShowCursor();

            // Refreshes the hints with listeningPlayerID so the prompts match the listening
            // player.
            buttonHints_UpdateView();
        }

        public override void Hide()
        {
            base.Hide();

            // Undoes the ShowCursor call made in Show.
            Contexts.sharedInstance.input.HideCursor();
        }

        public override void ProcessInput(int playerID, UIInputActions action)
        {
            // Only in two-player mode with a listening player set is input from the other player
            // dropped.
            if (Contexts.sharedInstance.gameState.IsTwoPlayerMode()
                && listeningPlayerID != -1
                && playerID != listeningPlayerID
                )
            {
                return;
            }

            // Actions other than Submit and Cancel are ignored.
            switch (action)
            {
                case UIInputActions.Submit:
                    Submit();
                    break;
                case UIInputActions.Cancel:
                    Cancel();
                    break;
            }
        }

        private void buttonHints_UpdateView()
        {
            foreach (var buttonHint in buttonHints)
            {
                buttonHint.UpdateView(overridePlayerID: listeningPlayerID);
            }
        }

        private void Submit()
        {
            if (!muteButtonSounds)
            {
                Contexts.sharedInstance.audio.CreateSFX(yesSFX);
            }

            result = true;

            // The panel is hidden before listeners run, so anything they open appears after this
            // panel has closed.
            Hide();
            Dispatch();
        }

        private void Cancel()
        {
            if (!muteButtonSounds)
            {
                Contexts.sharedInstance.audio.CreateSFX(noSFX);
            }

            result = false;

            Hide();
            Dispatch();
        }

        public void AddConfirmationCallback(System.Action<bool> callback, bool muteButtonSounds = false)
        {
            // A null callback returns early and leaves muteButtonSounds unchanged.
            if (callback == null) return;

            this.muteButtonSounds = muteButtonSounds;

            confirmationCallback.AddListener(callback, cleanUpOnDispatch: false);
        }
    }
}
