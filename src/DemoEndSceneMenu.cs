using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class DemoEndSceneMenu : MonoBehaviour, IInputHandler, ITransitionExitEndedListener
{
    [Header("[ Menu ]")]
    [SerializeField] private Canvas canvas;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private TextMenuItem buyMenuItem;
    [SerializeField] private TextMenuItem returnToTitleMenuItem;

    private List<TextMenuItem> menuItems;
    private int selectionIndex;
    
    [SerializeField] private TMPro.TextMeshProUGUI saveDataWillTransferText;

    public void Initialize()
    {
        buyMenuItem.OnMenuItemSubmit.AddListener(buyMenuItem_OnMenuItemSubmit);
        returnToTitleMenuItem.OnMenuItemSubmit.AddListener(returnToTitleMenuItem_OnMenuItemSubmit);
        menuItems = new List<TextMenuItem>()
        {
            buyMenuItem,
            returnToTitleMenuItem
        };
        foreach (var item in menuItems)
        {
            item.OnPointerEnterRelay.AddListener(_ =>
            {
                selectionIndex = menuItems.IndexOf(item);
                UpdateView();
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
            });
        }
    }
    
    public void TearDown()
    {
        buyMenuItem.OnMenuItemSubmit.RemoveListener(buyMenuItem_OnMenuItemSubmit);
        returnToTitleMenuItem.OnMenuItemSubmit.RemoveListener(returnToTitleMenuItem_OnMenuItemSubmit);
        foreach (var item in menuItems)
        {
            item.OnPointerEnterRelay.RemoveAll();
        }
    }
    
    public void Show()
    {
        canvas.enabled = true;
        canvasGroup.alpha = 0f;
        canvasGroup.DOFade(1f, 1f)
            .OnComplete(() =>
            {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.UI);
                Contexts.sharedInstance.input.ShowCursor();
            });
        UpdateView();

        if (Contexts.sharedInstance.config.platform.value == Platform.Switch)
        {
            saveDataWillTransferText.enabled = false;
            buyMenuItem.SetText(LocalizationHelper.Translate("Script/DEMO_UNLOCK"));
        }
        else
        {
            saveDataWillTransferText.enabled = true;
            buyMenuItem.SetText(LocalizationHelper.Translate("Script/DEMO_BUYNOW"));
        }
    }
    
    #region IInputHandler Members

    public bool HandleInput(int playerId, UIInputActions action)
    {
        if (selectionIndex >= 0 && menuItems[selectionIndex].HandleInput(playerId, action)) return true;
        
        switch (action)
        {
                case UIInputActions.Up:
                    selectionIndex = selectionIndex == 0 ? menuItems.Count - 1 : selectionIndex - 1;
                    UpdateView();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    return true;
                case UIInputActions.Down:
                    selectionIndex = (selectionIndex + 1) % menuItems.Count;
                    UpdateView();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                    return true;
        }
        
        return false;
    }

    #endregion
    
    private void UpdateView()
    {
        selectionIndex = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch
            ? -1
            : Mathf.Clamp(selectionIndex, 0, menuItems.Count - 1);

        for (int i = 0; i < menuItems.Count; i++)
        {
            menuItems[i].SetSelected(i == selectionIndex);
            menuItems[i].UpdateView();
        }
    }
    
    private void buyMenuItem_OnMenuItemSubmit()
    {
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        OpenStorePage();
    }
    
    private void returnToTitleMenuItem_OnMenuItemSubmit()
    {
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        ReturnToTitle();
    }
    
    private void OpenStorePage()
    {
        Debug.Log($"[Gardaro] DemoEndScene::OpenStorePage");
    }
    
    private void ReturnToTitle()
    {
        if (Contexts.sharedInstance.gameState.isReturningToTitle) return;
        
        Contexts.sharedInstance.gameState.isReturningToTitle = true;
        Contexts.sharedInstance.audio.StopBGM(0.5f);
        Contexts.sharedInstance.audio.StopAmbient(0.5f);

        var guiBase = Contexts.sharedInstance.gUI.gUIBase.value;
        guiBase.isReturningToTitle = true;
        var blackMask = guiBase.panelCollection.blackMask;
        blackMask.gameObject.SetActive(true);
        var blackMaskImage = blackMask.image;
        blackMaskImage.DOKill();
        var color = blackMaskImage.color;
        color.a = 0f;
        blackMaskImage.color = color;
        
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
        Contexts.sharedInstance.gameState.CreatePauseCommand(PauseFlags.Half);

        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionExitEndedListener(this);

        var settings = SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu;
        Contexts.sharedInstance.framework.CreateSceneCommand(SceneCommand.Change,
            settings.titleSceneData, settings.cameraTransitionData);
        Contexts.sharedInstance.input.HideCursor();
    }

    #region ITransitionExitEndedListener Members

    public void OnTransitionExitEnded(FrameworkEntity entity)
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionExitEndedListener(this);
        var guiBase = Contexts.sharedInstance.gUI.gUIBase.value;
        guiBase.panelCollection.blackMask.gameObject.SetActive(false);
        guiBase.isReturningToTitle = false;
    }
        
    #endregion
}
