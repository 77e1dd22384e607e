/*
 * Wraps a SaveFileInfoPanel with a delete button and forwards selection and view updates to the
 * panel. Initialize and Teardown must be called as a pair to add and remove the delete button's
 * listeners. A delete click dispatches the inner panel's OnMenuItemDelete, and a left-button
 * pointer enter on the button counts as hovering the panel.
 */
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SaveFileInfoPanel_SavedGame : MonoBehaviour
{
    public SaveFileInfoPanel infoPanel;
    public TextMeshProUGUI barText;
    public Image blueBar;
    public DeleteButton deleteButton;

    public Relay<SaveFileInfoPanel, SavedGame> OnMenuItemDelete = new Relay<SaveFileInfoPanel, SavedGame>();
    public Relay<SaveFileInfoPanel_SavedGame>  OnPointerEnter   = new Relay<SaveFileInfoPanel_SavedGame>();
    public bool enableDelete;

    /// <summary>
    /// Kept so UpdateView can pick the delete button state under console input.
    /// </summary>
    private bool isSelected;

    public void Initialize()
    {
        deleteButton.Initialize();
        deleteButton.OnDeleteButtonClick.AddListener(deleteButton_OnPointerClick);
        deleteButton.OnDeleteButtonEnter.AddListener(deleteButton_OnPointerEnter);
    }

    public void Teardown()
    {
        deleteButton.Teardown();
        deleteButton.OnDeleteButtonClick.RemoveListener(deleteButton_OnPointerClick);
        deleteButton.OnDeleteButtonEnter.RemoveListener(deleteButton_OnPointerEnter);
    }

    public void SetSelected(bool isSelected)
    {
        this.isSelected = isSelected;
        this.infoPanel.SetSelected(isSelected);
    }

    public void UpdateView()
    {
        this.infoPanel.UpdateView();

        if (enableDelete)
        {
            deleteButton.Show();
        }
        else
        {
            deleteButton.Hide();
        }

        // Under console input the delete button shows Selected or Unselected to follow the slot;
        // otherwise it stays Enabled.
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console)
        {
            deleteButton.SetButtonState(isSelected ? ButtonState.Selected : ButtonState.Unselected);
        }
        else
        {
            deleteButton.SetButtonState(ButtonState.Enabled);
        }
        deleteButton.UpdateView();
    }

    void deleteButton_OnPointerClick()
    {
        // Uses the inner panel's relay rather than this class's own OnMenuItemDelete, so listeners
        // subscribe to the panel.
        this.infoPanel.OnMenuItemDelete.Dispatch(this.infoPanel, this.infoPanel.savedGame);
    }
    
    void deleteButton_OnPointerEnter(PointerEventData eventData)
    {
        switch (eventData.button)
        {
            case PointerEventData.InputButton.Left:
                this.infoPanel.OnPointerEnterRelay.Dispatch(eventData);
                break;
        }
    }
}
