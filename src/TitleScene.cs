/*
 * Runs the title screen: it plays the idle animation, and once input is in UI state any button or
 * left mouse press plays the moved animation and shows the menu. The menu calls StartGame, which
 * sends one scene change to either the intro or the main overworld. Listeners on the scene
 * transition entity start the title BGM when the enter transition begins and set input to UI state
 * when it ends. Each listener removes itself on its first call. It also shows one of two key art
 * variants (normal or Mew), whose index is kept in saved settings, where -1 means no choice has
 * been saved.
 */
#define ENABLE_LOGGING

using System;
using UnityEngine;
using TMPro;
using DG.Tweening;
using Rewired;
using AppleNativePlugin;
using AppleNativePlugin.GameKit;
using CatQuest.Data;
using Gardaro.Localization;

public class TitleScene : MonoBehaviour, IAnyInputSystemTypeListener, ITransitionEnterStartedListener, ITransitionEnterEndedListener
{
    [Header("[ Overworld ]")]
    [SerializeField]
    private CameraTransitionData transitionData;

    [Header("[ Intro ]")]
    [SerializeField]
    private SceneData introSceneData;
    [SerializeField]
    private CameraTransitionData introTransitionData;

    [Header("[ Title ]")]
    [SerializeField]
    private SoundData bgm;
    [SerializeField]
    private SoundData startSFX;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private TitleSceneCanvasAnimator canvasAnimator;
    [SerializeField]
    private TextMeshProUGUI pressAnyButtonText;

    /// <summary>
    /// Set by the first StartGame call, so later calls from the menu return early and no second
    /// scene command is sent.
    /// </summary>
    private bool started;
    /// <summary>
    /// Once true, Update stops reacting to presses, so the menu is shown only once.
    /// </summary>
    private bool menuShown;
    private AudioContext audioContext;
    private InputContext inputContext;

    [Header("[ Menu ]")]
    [SerializeField]
    private TitleSceneMenuViewController menu;

    [Header("[ tvOS ]")]
    [SerializeField]
    private GameObject gamepadRequiredIcon;
    [SerializeField]
    private TextMeshProUGUI versionText;

    [Header("[ Mew World ]")]
    [SerializeField]
    private CanvasGroup normalCanvasGroup;
    [SerializeField]
    private CanvasGroup mewCanvasGroup;
    [SerializeField]
    private ParticleSystem normalParticleSystem;
    [SerializeField]
    private ParticleSystem mewParticleSystem;

    [Header("[ PS4 ]")]
    [SerializeField]
    private RectTransform copyrightText;
    [SerializeField]
    private RectTransform copyrightMewText;

    /// <summary>
    /// Animator state hashes, computed once per instance and passed to Animator.Play.
    /// </summary>
    private int idleHash = Animator.StringToHash("Idle");
    private int movedHash = Animator.StringToHash("Moved");

    /// <summary>
    /// Read from the game config on every access, not cached.
    /// </summary>
    private SceneData sceneData
    {
        get { return Contexts.sharedInstance.config.gameConfig.value.scenes.mainOverworld; }
    }

    private void Awake()
    {
        UpdateVersionText();
        // Called in Awake, before Start uses SavedGameHelper.localSavedGames through
        // ShowPreferredKeyArt and CanChangeKeyArt.
        SavedGameHelper.FetchLocalSavedGames();
    }

    private void Start()
    {
        audioContext = Contexts.sharedInstance.audio;
        inputContext = Contexts.sharedInstance.input;
        ShowTitle();
        menu.Initialize(StartGame, this);
        // Invokes the listener by hand with the current value, so the prompt text is correct
        // before any change event fires.
        OnAnyInputSystemType(inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value);
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        Contexts.sharedInstance.framework.cameraService.value.SetCameraEnabled(false);

        Platform platform = Contexts.sharedInstance.config.platform.value;
        gamepadRequiredIcon.SetActive(platform == Platform.tvOS);
        // Only these four platforms run the controller assignment start and end pair.
        if (platform == Platform.iOS || platform == Platform.tvOS || platform == Platform.MacOS || platform == Platform.Windows)
        {
            SingletonMonoBehaviour<ControllerManager>.Instance.StartAssignment();
            SingletonMonoBehaviour<ControllerManager>.Instance.EndAssignment();
        }

        // Both listeners unsubscribe themselves inside their handlers, so each fires at most once
        // for this scene instance.
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterStartedListener(this);
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);
        ShowPreferredKeyArt();
    }

    private void OnDestroy()
    {
        if (!Bootstrap.IsQuitting)
        {
            inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this, true);
        }
    }

    private void Update()
    {
        // Presses count only in UI input state, which OnTransitionEnterEnded sets, so presses
        // during the enter transition are ignored.
        if (!menuShown && Contexts.sharedInstance.input.inputState.value == InputState.UI)
        {
            if (AnyButtonDown() || AnyTouchDown())
            {
                if (Contexts.sharedInstance.config.platform.value == Platform.Switch)
                {
                    SingletonMonoBehaviour<ControllerSupportApplet>.Instance.isAnyButtonPressed = true;
                }
                ShowMenu();
            }
        }
    }

    private void ShowTitle()
    {
        menuShown = false;
        animator.Play(idleHash);
    }

    private void ShowMenu()
    {
        menuShown = true;
        // Clearing the relay before AddOnce keeps handlers from stacking, and the handler runs on
        // the next dispatch from the animation event.
        canvasAnimator.OnMenuBecameVisible.RemoveAll(true, true);
        canvasAnimator.OnMenuBecameVisible.AddOnce(canvasAnimator_OnMenuBecameVisible, false);
        animator.Play(movedHash);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        menu.Show();
    }

    private void canvasAnimator_OnMenuBecameVisible()
    {
        // The menu becomes interactive only here, after the moved animation reaches its event, and
        // not in ShowMenu itself.
        menu.Activate();
        inputContext.ShowCursor();
    }

    private void StartGame(bool showIntro = false)
    {
        if (started)
        {
            return;
        }
        menu.Deactivate();
        menu.TearDown();
        started = true;
        // Disabling the component stops Update, so no further presses are polled.
        enabled = false;
        audioContext.StopBGM(0.5f);
        audioContext.CreateSFX(startSFX);
        // showIntro picks the intro scene and its camera transition. Otherwise the main overworld
        // and the overworld transition are used.
        if (showIntro)
        {
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, introSceneData, introTransitionData);
        }
        else
        {
            Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, sceneData, transitionData);
        }
        inputContext.HideCursor();
        SharedManager<GameKitManager>.Instance.SetAccessPointActive(false);
    }

    private bool AnyButtonDown()
    {
        return ReInput.controllers.GetAnyButton();
    }

    private bool AnyAxisMoved()
    {
        return Mathf.Abs(Input.GetAxis("Horizontal")) > Mathf.Epsilon || Mathf.Abs(Input.GetAxis("Vertical")) > Mathf.Epsilon;
    }

    private bool MouseMoved()
    {
        // True when any mouse axis changed within the last 0.25 seconds of unscaled time.
        return ReInput.controllers.Mouse.GetLastTimeAnyAxisChanged() > ReInput.time.unscaledTime - 0.25;
    }

    private bool AnyTouchDown()
    {
        // GetMouseButton is true for every frame the left button is held, and Unity by default
        // reports touches as mouse button 0.
        return Input.GetMouseButton(0);
    }

    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        // Console input shows the any-button prompt. Every other input system type shows the touch
        // prompt.
        pressAnyButtonText.Translate(value == InputSystemType.Console ? "Script/TITLE_PRESSANYBUTTON" : "Script/TITLE_TOUCHTOSTART");
    }

    public void OnTransitionEnterStarted(FrameworkEntity entity)
    {
        entity.RemoveTransitionEnterStartedListener(this, true);
        // A set isSuppressBGM skips the title BGM once and is then cleared, so the next entry
        // plays it.
        if (!audioContext.isSuppressBGM)
        {
            audioContext.CreateBGM(bgm, 0);
        }
        audioContext.isSuppressBGM = false;
    }

    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        entity.RemoveTransitionEnterEndedListener(this, true);
        Contexts.sharedInstance.gameState.isReturningToTitle = false;
        // Switching to UI state is what lets Update start accepting presses.
        inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
    }

    private void UpdateVersionText()
    {
        versionText.gameObject.SetActive(true);
        string version = Contexts.sharedInstance.config.gameConfig.value.Version;
        versionText.text = version;
    }

    private void ShowPreferredKeyArt()
    {
        SavedSettings settings = Contexts.sharedInstance.framework.savedSettings.value;
        int keyartIndex = settings.keyartIndex;
        Debug.LogFormat("TitleScene::ShowPreferredKeyart keyartIndex={0}", keyartIndex);
        // With no saved choice, a qualifying save switches the default to Mew art (1) and persists
        // it. Otherwise -1 is kept and shows the normal art.
        if (keyartIndex == -1 && CanChangeKeyArt())
        {
            settings.keyartIndex = keyartIndex = 1;
            settings.Save(false);
        }
        SetKeyArt(keyartIndex);
        SetParticleSystems(keyartIndex);
    }

    public void ChangePreferredKeyArt()
    {
        SavedSettings settings = Contexts.sharedInstance.framework.savedSettings.value;
        if (settings.keyartIndex == -1)
        {
            settings.keyartIndex = 0;
        }
        // Toggles between 0 and 1. An unset -1 is first mapped to 0, so the first toggle gives 1.
        settings.keyartIndex = 1 - settings.keyartIndex;
        settings.Save(false);
        // Unlike SetKeyArt, this cross-fades and does not snap the alphas.
        ShowKeyArt(settings.keyartIndex);
    }

    public bool CanChangeKeyArt()
    {
        // Null entries are skipped. It returns true on the first save that is new game plus, a Mew
        // game or has the final quest completed, and false for an empty list.
        foreach (SavedGame savedGame in SavedGameHelper.localSavedGames)
        {
            if (savedGame != null)
            {
                if (savedGame.isNewGamePlus || savedGame.isMewGame || savedGame.isFinalQuestCompleted)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void SetKeyArt(int index)
    {
        // Both -1 and 0 show the normal art. A value other than -1, 0 or 1 leaves both alphas
        // unchanged, yet still selects the "Title" idle animation name.
        if (index == -1 || index == 0)
        {
            normalCanvasGroup.alpha = 1f;
            mewCanvasGroup.alpha = 0f;
        }
        if (index == 1)
        {
            normalCanvasGroup.alpha = 0f;
            mewCanvasGroup.alpha = 1f;
        }
        Contexts.sharedInstance.audio.ReplaceChromaIdleAnimationName(index == 1 ? "TitleMew" : "Title");
    }

    private void ShowKeyArt(int index)
    {
        CrossFade(index);
        SetParticleSystems(index);
    }

    private void CrossFade(int index)
    {
        // Killing running tweens first stops a fast second toggle from fighting an unfinished
        // fade.
        normalCanvasGroup.DOKill(false);
        mewCanvasGroup.DOKill(false);
        float duration = 0.25f;
        // Only 0 and 1 start fades. For other values the tweens are still killed, so the alphas
        // stay where they stopped.
        if (index == 0)
        {
            normalCanvasGroup.DOFade(1f, duration);
            mewCanvasGroup.DOFade(0f, duration);
        }
        if (index == 1)
        {
            normalCanvasGroup.DOFade(0f, duration);
            mewCanvasGroup.DOFade(1f, duration);
        }
        Contexts.sharedInstance.audio.ReplaceChromaIdleAnimationName(index == 1 ? "TitleMew" : "Title");
    }

    private void SetParticleSystems(int index)
    {
        if (index == -1 || index == 0)
        {
            normalParticleSystem.Play();
            // StopEmittingAndClear removes live particles at once, so nothing from the hidden
            // variant stays on screen.
            mewParticleSystem.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }
        if (index == 1)
        {
            normalParticleSystem.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            mewParticleSystem.Play();
        }
    }

    public void RefreshKeyArt()
    {
        // Reads the saved index again and applies it without a fade, then updates the menu's
        // change-key-art button.
        int keyartIndex = Contexts.sharedInstance.framework.savedSettings.value.keyartIndex;
        SetKeyArt(keyartIndex);
        SetParticleSystems(keyartIndex);
        menu.UpdateChangeKeyArtButton();
    }
}
