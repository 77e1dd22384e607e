/*
 * A panel for choosing Story or Normal difficulty that reports the choice through the callback
 * given to Show(Action). listItems is indexed by GameDifficulty value, and selectionIndex marks
 * the highlighted item, or -1 under touch input. ProcessInput first gives the selected item a
 * chance to handle the action (it takes Submit); otherwise Left and Right move the selection with
 * wrap-around and Cancel backs out. Submit calls onSubmit(true, chosen difficulty) and Cancel
 * calls onSubmit(false, Normal). Initialize must run before Show, and Teardown removes the submit
 * subscriptions.
 */
using System;
using DG.Tweening;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameDifficultySelectPanelViewController : BasePanelViewController
{
    [SerializeField]
    private GameDifficultyView storyMode;

    [SerializeField]
    private GameDifficultyView normalMode;

    [SerializeField]
    private TextMeshProUGUI description;

    [SerializeField]
    private BackButton backButton;

    //========================================================================//
    // [STATE]
    //========================================================================//
    private Action<bool, GameDifficulty> onSubmit;

    //========================================================================//
    // [STATE]
    //========================================================================//
    private GameDifficultyView[] listItems = new GameDifficultyView[ (int)GameDifficulty.Count ];
    /// <summary>
    /// The selection starts on Normal.
    /// </summary>
    private int selectionIndex = (int)GameDifficulty.Normal;

    public void Initialize()
    {
        baseCanvas.enabled = false;
        baseCanvasGroup.alpha = 0;
        baseCanvasGroup.interactable = false;

        // Each item is stored at the index of its enum value, which is what lets Submit cast
        // selectionIndex back to a GameDifficulty.
        listItems[(int)GameDifficulty.Story] = storyMode;
        listItems[(int)GameDifficulty.Normal] = normalMode;

        storyMode.OnMenuItemSubmit.AddListener(storyMode_OnMenuItemSubmit);
        normalMode.OnMenuItemSubmit.AddListener(normalMode_OnMenuItemSubmit);
        backButton.OnMenuItemSubmit.AddListener(backButton_OnMenuItemSubmit);

        // Hover callbacks
        Platform platform = Contexts.sharedInstance.config.platform.value;
        // Hover selection is wired up only on macOS and Windows.
        if(platform == Platform.MacOS ||
            platform == Platform.Windows)
        {
            foreach(GameDifficultyView listItem in listItems)
            {
                listItem.OnPointerEnterRelay.AddListener(_ =>
                {
                    // The index of the hovered item becomes the selection; the redraw and sound
                    // follow just as they do for keyboard navigation.
                    selectionIndex = Array.IndexOf( listItems, listItem );
                    UpdateView();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                });
            }
        }
      
        for(int i = 0; i < listItems.Length; ++i)
        {
            listItems[i].Initialize();
        }
    }

    public void Teardown()
    {
        storyMode.OnMenuItemSubmit.RemoveListener(storyMode_OnMenuItemSubmit);
        normalMode.OnMenuItemSubmit.RemoveListener(normalMode_OnMenuItemSubmit);
        backButton.OnMenuItemSubmit.RemoveListener(backButton_OnMenuItemSubmit);

        for(int i = 0; i < listItems.Length; ++i)
        {
            listItems[i].Teardown();
        }
    }

    public void Show(Action<bool, GameDifficulty> onSubmit)
    {
        this.onSubmit = onSubmit;
        // The callback must be set before Submit or Cancel runs; calling the parameterless Show
        // keeps whatever callback was stored before.
        Show();
    }

    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);
        Contexts.sharedInstance.input.ShowCursor();
        baseCanvas.enabled = true;
        // Alpha is reset to 0 so the fade always starts from invisible.
        baseCanvasGroup.alpha = 0.0f;
        baseCanvasGroup.DOFade(1.0f, 0.25f);
        UpdateView();
    }

    public override void Hide()
    {
        baseCanvasGroup.DOFade(0.0f, 0.25f).OnComplete(() =>
        {
            baseCanvas.enabled = false;
        });
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        // The -1 check skips item handling under touch. When the item returns true, as it does for
        // Submit, navigation is skipped.
        if( selectionIndex >= 0 && listItems[selectionIndex].HandleInput(playerID, action) )
        {
            return;
        }
      
        switch(action)
        {
            case UIInputActions.Left:
            {
                // Adding Length keeps the left operand of % from going negative. Example with
                // Length 2: 0 becomes (0+2-1)%2 = 1, and -1 under touch becomes 0.
                selectionIndex = (selectionIndex + listItems.Length - 1) % listItems.Length;
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            }

            case UIInputActions.Right:
            {
                // Example with Length 2: 1 becomes (1+2+1)%2 = 0.
                selectionIndex = (selectionIndex + listItems.Length + 1) % listItems.Length;
                Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
                break;
            }

            case UIInputActions.Cancel:
            {
                Cancel();
                break;
            }
        }

        // The redraw runs for every action, including ones not handled above, so the highlight
        // always matches selectionIndex.
        UpdateView();
    }

    //========================================================================//
    // [METHODS]
    //========================================================================//
    private void UpdateView()
    {
        // Touch input clears the selection, so no item glows under touch.
        if( Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch )
        {
            selectionIndex = -1;
        }

        for(int i = 0; i < listItems.Length; ++i)
        {
            var item = listItems[i];
            // Exactly one item is selected, or none when selectionIndex is -1.
            item.SetSelected(selectionIndex == i);
            item.UpdateView();
        }
    }

    private void storyMode_OnMenuItemSubmit(GameDifficultyView item)
    {
        // A click moves the selection to the clicked item so that Submit reports that item.
        selectionIndex = (int)GameDifficulty.Story;
        Submit();
    }

    private void normalMode_OnMenuItemSubmit(GameDifficultyView item)
    {
        selectionIndex = (int)GameDifficulty.Normal;
        Submit();
    }

    private void backButton_OnMenuItemSubmit()
    {
        Cancel();
    }

    //========================================================================//
    // [METHODS] : Content Methods
    //========================================================================//

    private void Submit()
    {
        // The cast relies on listItems being ordered by GameDifficulty value.
        onSubmit(true, (GameDifficulty)selectionIndex);
    }

    private void Cancel()
    {
        // The difficulty is fixed at Normal here, so callers should check the bool before they use
        // it.
        onSubmit(false, GameDifficulty.Normal);
    }
}
