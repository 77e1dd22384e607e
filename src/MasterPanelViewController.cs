/*
 * Runs a stack of UI panels and the game-over sequence. Each Show method pushes its panel onto
 * panelStack, which sets a canvas sorting order above the current top and fades the panel's
 * CanvasGroup in. The listener that Initialize adds to each panel's OnHidePanel calls PopPanel,
 * which fades the panel out and disables its canvas. Input from ProcessInput reaches only the
 * topmost panel whose activeInputState is nonzero. Update forwards left clicks to the top panel
 * while the cursor is locked. StartGameOverSequence chains DOTween steps: show the panel, fade a
 * black mask in, restart or reset, then fade the mask out.
 */
using CatQuest.Utilities;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MasterPanelViewController : MonoBehaviour, IUIInputInterface, ILevelListener
{
    public DialogPanelViewController dialog;
    public GameOverPanelViewController gameOver;
    public BlackMaskViewController blackMask;
    public LevelUpPanelViewController levelUp;
    public CaveTitlePanelViewController caveTitle;
    public QuestTitlePanelViewController questTitle;
    public MessagePanelViewController message;
    public ItemPanelViewController item;
    public ConfirmationPanelViewController confirmation;
    public QuestCompletePanelViewController questComplete;
    public FullScreenDialogPanelViewController fullscreenDialog;
    public InstructionPanelViewController instruction;
    public SavingPanelViewController saving;
    public float panelFadeTime;
    /// <summary>
    /// Ordered from bottom (index 0) to top (last entry). PushPanel keeps each panel in it at most
    /// once.
    /// </summary>
    List<BasePanelViewController> panelStack = new List<BasePanelViewController>();
    /// <summary>
    /// A single reusable left-button event that Update hands to the top panel as a synthetic click.
    /// </summary>
    PointerEventData clickEventData = new PointerEventData(EventSystem.current){button = PointerEventData.InputButton.Left};
    /// <summary>
    /// Holds the running game-over tween chain. The chain's last callback sets it back to null.
    /// </summary>
    Sequence gameOverSequence;

    public void Initialize()
    {
        dialog.OnHidePanel.AddListener(PopPanel);
        gameOver.OnHidePanel.AddListener(PopPanel);
        levelUp.OnHidePanel.AddListener(PopPanel);
        caveTitle.OnHidePanel.AddListener(PopPanel);
        questTitle.OnHidePanel.AddListener(PopPanel);
        message.OnHidePanel.AddListener(PopPanel);
        item.OnHidePanel.AddListener(PopPanel);
        confirmation.OnHidePanel.AddListener(PopPanel);
        questComplete.OnHidePanel.AddListener(PopPanel);
        fullscreenDialog.OnHidePanel.AddListener(PopPanel);
        instruction.OnHidePanel.AddListener(PopPanel);
        saving.OnHidePanel.AddListener(PopPanel);

        dialog.Initialize();
        message.Initialize();
        item.Initialize();
        confirmation.Initialize();

        gameOverSequence = null;
    }

    public void StartGameOverSequence(Action callback)
    {
        ShowGameOver();

        // The mask starts active but fully transparent. DOKill stops any earlier fade on the image
        // so it cannot fight the new one.
        blackMask.gameObject.SetActive(true);
        Image maskImage = blackMask.image;
        Color newColor = maskImage.color;
        newColor.a = 0.0f;
        maskImage.color = newColor;
        maskImage.DOKill();

        // Captured before the sequence starts, so the choice between reset and nine-lives restart
        // is fixed at this moment. It is true when nine-lives mode is off or lives remain.
        bool canResetGameState = !GameOverHelper.NineLivesActive || GameOverHelper.HaveLivesLeftOnNineLives;

        //Save game progress to remember it after the game over screen
        Contexts.sharedInstance.gameState.SavePlayerProgress();
        // These tweens run on scaled time, so each duration is multiplied by the current time
        // scale to keep its real-time length. For example, at a time scale of 0.5 the 3-second
        // wait becomes 1.5 scaled seconds, which still takes 3 real seconds.
        float gameTimeScale = Time.timeScale;

        gameOverSequence = DOTween.Sequence()
        .AppendInterval(3.0f * gameTimeScale)
        .Append(maskImage.DOFade(1.0f, 1.5f * gameTimeScale).SetEase(Ease.InCubic))
        .AppendCallback(() =>
        {
            // Runs once the mask is fully opaque, so hiding the panel, switching state and moving
            // the players happen out of sight.
            HideGameOver();
            if (canResetGameState)
            {
                callback();
            }
            else
            {
                NineLivesGameOver();
            }

            GameEntity playerEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity playerTwoEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

            // Both players are moved to distant points one unit apart, facing +x.
            ScriptingUtils.Teleport(playerEntity, new Vector3(10000.0f, 10000.0f), new Vector2(1.0f, 0.0f));
            ScriptingUtils.Teleport(playerTwoEntity, new Vector3(10001.0f, 10000.0f), new Vector2(1.0f, 0.0f));
        })
        .AppendInterval(0.5f * gameTimeScale)
        .AppendCallback(() =>
        {
            if (canResetGameState)
            {
                // Runs half a (scaled) second after the teleport, while the screen is still black.
                // The mask then fades back out.
                Contexts.sharedInstance.gameState.ResetGameState();
            }
        })
        .Append(maskImage.DOFade(0.0f, 1.0f * gameTimeScale))
        .AppendCallback(() =>
        {
            blackMask.gameObject.SetActive(false);
            gameOverSequence = null;
        });
    }

    /// <summary>
    /// The path for running out of nine lives. It flags the saved game for restart, fades out music
    /// and ambience over 0.5 s and clears input state. It then half-pauses and requests a change to
    /// the restart scene using the settings-menu camera transition.
    /// </summary>
    void NineLivesGameOver()
    {
        Contexts.sharedInstance.config.SetRestartMewGame(Contexts.sharedInstance.gameState.savedGame.value);

        Contexts.sharedInstance.audio.StopBGM(0.5f);
        Contexts.sharedInstance.audio.StopAmbient(0.5f);


        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);

        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change, Contexts.sharedInstance.config.gameConfig.value.scenes.restartMewGame, InventoryConfig.Instance.settingsMenu.cameraTransitionData);
    }

    public void ShowGameOver()
    {
        // In nine-lives mode the counter is hidden once the final quest is done. Otherwise it
        // receives the count before and after this death, e.g. 4 and 3 when three lives remain.
        if (GameOverHelper.NineLivesActive)
        {
            if (Contexts.sharedInstance.gameState.savedGame.value.isFinalQuestCompleted)
            {
                gameOver.DisableLifeCounter();
            }
            else
            {
                gameOver.SetLivesLeft(GameOverHelper.LivesLeftOnNineLives + 1, GameOverHelper.LivesLeftOnNineLives);
            }
        }
        else
        {
            gameOver.HideLivesLeft();
        }

        gameOver.Show();
        // Pushed with interaction off and raycasts blocked. Interaction is turned on when the
        // fade-in ends.
        PushPanel(gameOver, null, false, true);
    }

    public void HideGameOver()
    {
        gameOver.Hide();
    }
    public void ShowCaveTitle()
    {
        // Pushed with raycasts not blocked, so input still passes through the title while it fades
        // in.
        PushPanel(caveTitle, null, false, false);
        caveTitle.Show();
    }
    public void HideCaveTitle()
    {
        caveTitle.Hide();
    }
    public void ShowQuestTitle()
    {
        PushPanel(questTitle);
        questTitle.Show();
    }
    public void ShowDialog()
    {
        PushPanel(dialog);
        dialog.Show();
    }
    public void ShowMessagePanel()
    {
        PushPanel(message);
        message.Show();
    }

    public void HideMessagePanel()
    {
        message.Hide();
    }

    public void ShowItemPanel()
    {
        PushPanel(item);
        item.Show();
    }

    public void ShowConfirmationPanel()
    {
        PushPanel(confirmation);
        confirmation.Show();
    }
    public void ShowQuestCompletePanel()
    {
        PushPanel(questComplete);
        questComplete.Show();
    }
    public void ShowFullscreenDialogPanel()
    {
        PushPanel(fullscreenDialog);
        fullscreenDialog.Show();
    }

    public void ShowInstructionPanel()
    {
        PushPanel(instruction);
        instruction.Show();
    }

    public void HideInstructionPanel()
    {
        instruction.Hide();
    }

    public void ShowLoadingPanel()
    {
        PushPanel(saving);
        saving.Show();
    }

    public void ProcessInput(int playerID, UIInputActions action)
    {
        // Walks from the top of the stack down. Only the first panel with a nonzero
        // activeInputState gets the action. If none qualifies, the action is dropped.
        for (int i = panelStack.Count - 1; i >= 0; i--)
        {
            BasePanelViewController panel = panelStack[i];
            if(panel.activeInputState != 0)
            {
                panel.ProcessInput(playerID, action);
                break;
            }
        }
    }

    /// <summary>
    /// Level-up listener: stores the new level on the panel before pushing and showing it.
    /// </summary>
    public void OnLevel(GameStateEntity entity, int value)
    {
        levelUp.level = value;
        PushPanel(levelUp);
        levelUp.Show();
    }

    /// <summary>
    /// Sorting orders climb in steps of 10, e.g. 10 on an empty stack, then 20, then 30. The black
    /// mask is placed 200 above the new top (220 for the third panel). The interactable argument
    /// only applies during the fade. Interaction is always switched on once the panel is visible. A
    /// duplicate push returns early and never calls onComplete.
    /// </summary>
    void PushPanel(BasePanelViewController panel, float transitionTime, TweenCallback onComplete, bool interactable, bool blocksRaycasts)
    {
        //Only ever push a panel to the stack once
        if (panelStack.Contains(panel))
        {
            return;
        }

        if (panelStack.Count == 0)
        {
            panel.baseCanvas.sortingOrder = 10;
        }
        else
        {
            panel.baseCanvas.sortingOrder = panelStack[panelStack.Count - 1].baseCanvas.sortingOrder + 10;
        }

        panelStack.Add(panel);

        blackMask.GetComponent<Canvas>().sortingOrder = panel.baseCanvas.sortingOrder + 200;

        CanvasGroup panelGroup = panel.baseCanvasGroup;
        // Killing tweens cancels any pending fade-out from an earlier pop, whose completion would
        // otherwise disable the canvas after this push.
        panelGroup.DOKill();

        panelGroup.alpha = 0.0f;
        panelGroup.interactable = interactable;
        panelGroup.blocksRaycasts = blocksRaycasts;
        panel.baseCanvas.DOKill();

        if(transitionTime > 0.0f)
        {
            // SetUpdate(true) uses unscaled time, so the fade still runs while the game is paused.
            panelGroup.DOFade(1.0f, transitionTime).SetUpdate(true).OnComplete(()=>
            {
                panelGroup.interactable = true;
                onComplete?.Invoke();
            });
        }
        else
        {
            panelGroup.alpha = 1.0f;
            panelGroup.interactable = true;
            onComplete?.Invoke();
        }

        if(panel.hideAllPanelsWhenShowing)
        {
            // Fades every panel except the new top to alpha 0 over 0.5 s.
            FadePanelsBeneathTop(0.0f, 0.5f, 1);
        }
    }

    /// <summary>
    /// Remove returns false for a panel not on the stack, so a repeated hide does nothing and skips
    /// onComplete. Interaction and raycasts are cut off immediately. The canvas is only disabled
    /// after the fade.
    /// </summary>
    void PopPanel(BasePanelViewController panel, float transitionTime, TweenCallback onComplete = null)
    {
        if (!panelStack.Remove(panel))
        {
            return;
        }

        CanvasGroup panelGroup = panel.baseCanvasGroup;
        panelGroup.DOKill();
        panelGroup.interactable = false;
        panelGroup.blocksRaycasts = false;
        panel.baseCanvas.DOKill(true);

        if (transitionTime > 0.0f)
        {
            panelGroup.DOFade(0.0f, transitionTime).SetUpdate(true).OnComplete(()=>
            {
                panel.baseCanvas.enabled = false;
                onComplete?.Invoke();
            });
        }
        else
        {
            panelGroup.alpha = 0.0f;
            panel.baseCanvas.enabled = false;
            onComplete?.Invoke();
        }

        if (panel.hideAllPanelsWhenShowing)
        {
            // An offset of 0 restores every remaining panel to full alpha, since the popped panel
            // is already off the stack.
            FadePanelsBeneathTop(1.0f, 0.5f, 0);
        }
    }

    void PushPanel(BasePanelViewController panel, TweenCallback onComplete = null, bool interactable = false, bool blocksRaycasts = true)
    {
        // A panel with ownFadeTime uses its own fadeTime. Any other panel uses the shared
        // panelFadeTime.
        float fadeTime = panel.ownFadeTime == true ? panel.fadeTime : panelFadeTime;
        PushPanel(panel, fadeTime, onComplete, interactable, blocksRaycasts);
    }

    void PopPanel(BasePanelViewController panel, TweenCallback onComplete = null)
    {
        float fadeTime = panel.ownFadeTime == true ? panel.fadeTime : panelFadeTime;
        PopPanel(panel, fadeTime, onComplete);
    }

    /// <summary>
    /// Removes the pop listeners, disables the panel canvases and empties the stack directly. No
    /// fade tweens run, and no onComplete callbacks fire.
    /// </summary>
    public void TearDown()
    {
        dialog.OnHidePanel.RemoveListener(PopPanel);
        gameOver.OnHidePanel.RemoveListener(PopPanel);
        levelUp.OnHidePanel.RemoveListener(PopPanel);
        caveTitle.OnHidePanel.RemoveListener(PopPanel);
        questTitle.OnHidePanel.RemoveListener(PopPanel);
        message.OnHidePanel.RemoveListener(PopPanel);
        item.OnHidePanel.RemoveListener(PopPanel);
        confirmation.OnHidePanel.RemoveListener(PopPanel);
        questComplete.OnHidePanel.RemoveListener(PopPanel);
        fullscreenDialog.OnHidePanel.RemoveListener(PopPanel);
        instruction.OnHidePanel.RemoveListener(PopPanel);
        saving.OnHidePanel.RemoveListener(PopPanel);

        gameOver.baseCanvas.enabled = false;
        levelUp.baseCanvas.enabled = false;
        caveTitle.baseCanvas.enabled = false;
        questTitle.baseCanvas.enabled = false;
        message.baseCanvas.enabled = false;
        item.baseCanvas.enabled = false;
        confirmation.baseCanvas.enabled = false;
        questComplete.baseCanvas.enabled = false;
        fullscreenDialog.baseCanvas.enabled = false;
        instruction.baseCanvas.enabled = false;
        saving.baseCanvas.enabled = false;

        panelStack.Clear();

        confirmation.Teardown();
    }

    /// <summary>
    /// Fades stack entries from index 0 up to Count - offsetFromTopPanel - 1. For example, with 3
    /// panels and an offset of 1, indices 0 and 1 fade and the top is left alone. DOKill(true)
    /// completes any running tween first so the new fade starts from its end value.
    /// </summary>
    public void FadePanelsBeneathTop(float alpha, float fadeDuration, int offsetFromTopPanel)
    {
        if(panelStack.Count < 1)
        {
            return;
        }

        int max = panelStack.Count - offsetFromTopPanel;
        for(int i = 0; i < max; ++i)
        {
            CanvasGroup fadeCg = panelStack[i].baseCanvasGroup;
            fadeCg.DOKill(true);
            fadeCg.DOFade(alpha, fadeDuration).SetUpdate(true);
        }
    }

    /// <summary>
    /// While the cursor is locked, a mouse press is passed as the stored left click to the top
    /// panel. This only happens if the top panel implements IPointerClickHandler; otherwise the
    /// press is ignored.
    /// </summary>
    void Update()
    {
        if(Cursor.lockState == CursorLockMode.Locked && Input.GetMouseButtonDown(0) && panelStack.Count > 0)
        {
            (panelStack[panelStack.Count - 1] as IPointerClickHandler)?.OnPointerClick(clickEventData);
        }
    }

}
