/*
 * Shows a prompt where the player picks either the cloud copy or the local copy of one save slot.
 * SetData stores the slot path and both saves for the two info panels. Selection index 0 is the
 * cloud panel and 1 is the local panel, and it changes through left/right input or pointer hover.
 * Submitting a panel either rejects a save flagged as ERROR or opens a confirmation panel. A "yes"
 * there dispatches OnSaveFileChosen with the stored path and that save. While the confirmation
 * canvas is enabled, it takes all UI input.
 */
using CatQuest;
using CatQuest.Settings.Data;
using DG.Tweening;
using Gardaro.Framework.Extensions;
using Gardaro.Localization;
using Sigtrap.Relays;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class ReconciliationPrompt : BaseViewController, IUIInputListener
{
    [SerializeField] private TextMeshProUGUI gameCenterIDLabel = default;
    [SerializeField] private TextMeshProUGUI gameCenterID = default;
    [SerializeField] private TextMeshProUGUI cloudSaveWarning = default;
    [SerializeField] private SaveFileInfoPanel cloudFileInfo = default;
    [SerializeField] private SaveFileInfoPanel localFileInfo = default;
    [SerializeField] private ConfirmationPanelViewController confirmationPanel = default;
    private int selectionIndex;
    private string path;
    private SavedGame cloudSavedGame;
    private SavedGame localSavedGame;

    /// <summary>
    /// Pre-filled with two nulls so OnEnable can assign by index; the order must match
    /// selectionIndex, cloud at 0 and local at 1.
    /// </summary>
    private List<SaveFileInfoPanel> items = new List<SaveFileInfoPanel>(2) { null, null };
    /// <summary>
    /// Listeners receive the path from SetData and the save of the submitted panel, which the null
    /// check in saveFileInfoPanel_OnSubmit allows to be null.
    /// </summary>
    public Relay<string, SavedGame> OnSaveFileChosen = new Relay<string, SavedGame>();

    private void OnEnable()
    {
        items[0] = cloudFileInfo;
        items[1] = localFileInfo;
        foreach (var item in items)
        {
            item.OnMenuItemSubmit.AddListener(saveFileInfoPanel_OnSubmit);
            // Each foreach iteration has its own item variable, so each hover handler sets the
            // selection to its own panel's index.
            item.OnPointerEnterRelay.AddListener((data) => 
            {
                selectionIndex = items.IndexOf(item);
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                UpdateView();
            });
            item.overrideTextColors = true;
            item.SetOverrideColors(SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor, SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor);
        }
    }

    private void OnDisable()
    {
        foreach (var item in items)
        {
            // RemoveAll is used because the hover handlers are anonymous lambdas with no stored
            // reference to remove them individually.
            item.OnMenuItemSubmit.RemoveAll(true, true);
            item.OnPointerEnterRelay.RemoveAll(true, true);
        }
    }

    /// <summary>
    /// Only the cloud side has an explicit empty branch; the local save is handed to its panel as
    /// is.
    /// </summary>
    public void SetData(string path, SavedGame cloud, SavedGame local)
    {
        this.path = path;
        this.cloudSavedGame = cloud;
        this.localSavedGame = local;

        if (cloudSavedGame != null)
        {
            cloudFileInfo.SetData(cloudSavedGame);
        }
        else
        {
            cloudFileInfo.SetEmptyData(false);
        }

        localFileInfo.SetData(localSavedGame);
    }

    protected override void OnShow()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
        // Each opening starts on the cloud panel; UpdateView then turns this into -1 under touch
        // input.
        selectionIndex = 0;
        UpdateView();
        InitializeConfirmationPanel();
        cloudFileInfo.Show();
        localFileInfo.Show();
        gameCenterIDLabel.Translate("Script/CLOUD_GAMECENTER_LABEL");
        cloudSaveWarning.Translate("Script/CLOUD_WARNING");
    }

    protected override void OnHide()
    {
        Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this);
        cloudFileInfo.Hide();
        localFileInfo.Hide();
    }

    public void OnUIInput(GUIEntity entity, int playerID, UIInputActions action)
    {
        // While the confirmation is visible, no input reaches the info panels, so left/right
        // cannot move the selection behind it.
        if (confirmationPanel.baseCanvas.enabled)
        {
            confirmationPanel.ProcessInput(playerID, action);
            return;
        }

        bool changeSelection = false;
        // -1 means touch input with no highlighted panel, so items is not indexed.
        if (selectionIndex != -1)
        {
            changeSelection = items[selectionIndex].HandleInput(playerID, action);
        }

        // A panel that consumed the action stops it here, so the same action is not also read as
        // left/right navigation.
        if (changeSelection)
            return;

        switch (action)
        {
            case UIInputActions.Left:
                {
                    selectionIndex = 0;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    UpdateView();
                    break;
                }
            case UIInputActions.Right:
                {
                    selectionIndex = 1;
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    UpdateView();
                    break;
                }
        }
    }

    private void UpdateView()
    {
        // Touch input shows no highlight (-1); otherwise the index is clamped to 0..1, so a -1
        // left over from touch becomes 0 after switching to another input type.
        selectionIndex = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch ? -1 : Mathf.Clamp(selectionIndex, 0, 1);
        bool isAuthenticated = AppleNativePlugin.SharedManager<AppleNativePlugin.GameKit.GameKitManager>.Instance.IsAuthenticated();
        this.gameCenterID.text = isAuthenticated ? AppleNativePlugin.SharedManager<AppleNativePlugin.GameKit.GameKitManager>.Instance.GetLocalPlayerDisplayName() : LocalizationHelper.Translate("Script/UNKNOWN");
        this.gameCenterID.isRightToLeftText = !isAuthenticated && LocalizationHelper.IsRightToLeft;
        cloudFileInfo.SetSelected(selectionIndex == 0);
        localFileInfo.SetSelected(selectionIndex == 1);
        cloudFileInfo.UpdateView();
        localFileInfo.UpdateView();
        gameCenterIDLabel.Translate("Script/CLOUD_GAMECENTER_LABEL");
        cloudSaveWarning.Translate("Script/CLOUD_WARNING");
    }

    private void InitializeConfirmationPanel()
    {
        confirmationPanel.Initialize();
        // Made opaque and interactable here; ShowConfirmationPanel later resets alpha to 0 before
        // fading in.
        confirmationPanel.baseCanvasGroup.alpha = 1f;
        confirmationPanel.baseCanvasGroup.interactable = true;
    }

    private void ShowConfirmationPanel(SavedGame savedGame)
    {
        confirmationPanel.SetData(LocalizationHelper.Translate("Script/SAVEDGAME_OVERWRITE_CONFIRMATION"));
        // On "no" the cursor is shown again and the prompt stays open so the player can choose
        // again; only "yes" dispatches the choice.
        confirmationPanel.AddConfirmationCallback(yes =>
        {
            HideConfirmationPanel();
            Contexts.sharedInstance.input.HideCursor();

            if (yes)
            {
                OnSaveFileChosen.Dispatch(path, savedGame);
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.reconciliationPromptSettings.positiveButtonSFX);
            }
            else
            {
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.reconciliationPromptSettings.buttonSFX);
                Contexts.sharedInstance.input.ShowCursor();
            }
        });
        // Alpha starts at 0 and fades to 1 over 0.25 s. The canvas is enabled when the fade
        // starts, which is also the flag OnUIInput checks to route input.
        confirmationPanel.baseCanvasGroup.alpha = 0f;
        confirmationPanel.baseCanvasGroup.DOFade(1f, 0.25f).OnStart(() =>
        {
            confirmationPanel.baseCanvas.enabled = true;
        });
        confirmationPanel.Show();
    }

    private void HideConfirmationPanel()
    {
        // The canvas is disabled only after the 0.25 s fade-out completes, so input keeps going to
        // the confirmation panel until then.
        confirmationPanel.baseCanvasGroup.DOFade(0f, 0.25f).OnComplete(() =>
        {
            confirmationPanel.baseCanvas.enabled = false;
        });
    }

    private void saveFileInfoPanel_OnSubmit(SaveFileInfoPanel obj, SavedGame savedGame)
    {
        selectionIndex = items.IndexOf(obj);
        UpdateView();

        // A save flagged SaveFileVersion.ERROR cannot be chosen; the panel plays a negative
        // response and no confirmation opens.
        if (savedGame != null && savedGame.metadata.version == SaveFileVersion.ERROR)
        {
            obj.PlayNegativeSubmit();
        }
        else
        {
            ShowConfirmationPanel(savedGame);
        }
    }
}
