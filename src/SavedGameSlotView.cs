/*
 * Shows one save slot on the title menu, either as an empty slot or with a save's title and
 * timestamp, and reports hover and submit to listeners through two relays. SetEmpty and SetDetails
 * record the slot state and redraw through UpdateView. UpdateView picks the tint from the shared
 * inventory config according to whether the slot is selected. Pointer handlers are attached to the
 * button image while the object is enabled and detached on disable. A left press tints the whole
 * slot with the selected colour until the release restores the state-based colour.
 */
using Entitas;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Sigtrap.Relays;
using TMPro;
using DG.Tweening;
using Camora;
using UnityEngine.Playables;
using UnityEngine.Rendering;
using UnityEngine.Rendering.PostProcessing;
using CatQuest.Events;


public class SavedGameSlotView : InventoryMenuItem
{
    /// <summary>
    /// Dispatched with this slot when the pointer enters the button image.
    /// </summary>
    public Relay<SavedGameSlotView> OnSavedGameSlotSelect = new Relay<SavedGameSlotView>();
    /// <summary>
    /// Dispatched with this slot on a left click, or when HandleInput receives Submit.
    /// </summary>
    public Relay<SavedGameSlotView> OnSavedGameSlotSubmit = new Relay<SavedGameSlotView>();

    /// <summary>
    /// Set by SetEmpty and cleared by SetDetails; it decides which of the two groups UpdateView
    /// shows.
    /// </summary>
    private bool isEmpty;
    private string title;
    private string timestamp;

    [SerializeField]
    private Image buttonImage;
    [SerializeField]
    private TextMeshProUGUI newGameTextMesh;
    [SerializeField]
    private TextMeshProUGUI titleTextMesh;
    [SerializeField]
    private TextMeshProUGUI detailsTextMesh;
    [SerializeField]
    private TextMeshProUGUI timestampTextMesh;
    [SerializeField]
    private GameObject emptySlotGroup;
    [SerializeField]
    private GameObject detailsGroup;

    /// <summary>
    /// Each listener added here is removed in OnDisable with the same method, so every enable is
    /// paired with a removal.
    /// </summary>
    private void OnEnable()
    {
        buttonImage.OnPointerEnterAsRelay().AddListener(buttonImage_OnPointerEnter);
        buttonImage.OnPointerExitAsRelay().AddListener(buttonImage_OnPointerExit);
        buttonImage.OnPointerDownAsRelay().AddListener(buttonImage_OnPointerDown);
        buttonImage.OnPointerUpAsRelay().AddListener(buttonImage_OnPointerUp);
        buttonImage.OnPointerClickAsRelay().AddListener(buttonImage_OnPointerClick);
    }

    private void OnDisable()
    {
        buttonImage.OnPointerEnterAsRelay().RemoveListener(buttonImage_OnPointerEnter);
        buttonImage.OnPointerExitAsRelay().RemoveListener(buttonImage_OnPointerExit);
        buttonImage.OnPointerDownAsRelay().RemoveListener(buttonImage_OnPointerDown);
        buttonImage.OnPointerUpAsRelay().RemoveListener(buttonImage_OnPointerUp);
        buttonImage.OnPointerClickAsRelay().RemoveListener(buttonImage_OnPointerClick);
    }

    public void SetEmpty()
    {
        // Title and timestamp from an earlier SetDetails stay in place and are still written to
        // the text meshes, but the details group that holds them is hidden.
        isEmpty = true;

        UpdateView();
    }

    public void SetDetails(string title, string timestamp)
    {
        isEmpty = false;

        this.title = title;
        this.timestamp = timestamp;

        UpdateView();
    }

    public override void UpdateView()
    {
        emptySlotGroup.SetActive(isEmpty);
        detailsGroup.SetActive(!isEmpty);

        titleTextMesh.text = title;
        // The title mesh receives the text but is kept disabled, and the title is shown through
        // detailsTextMesh instead.
        titleTextMesh.enabled = false;

        detailsTextMesh.text = title;
        timestampTextMesh.text = timestamp;

        // isSelected comes from the InventoryMenuItem base. The chosen colour is applied to the
        // image and all four text meshes alike.
        var color = isSelected ? SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor : SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor;

        buttonImage.color = newGameTextMesh.color = titleTextMesh.color = detailsTextMesh.color = timestampTextMesh.color = color;
    }

    public override bool HandleInput(int playerId, UIInputActions action)
    {
        switch (action)
        {
            case UIInputActions.Submit:
                {
                    // Submit is consumed and reported as handled. Any other action returns false,
                    // so the caller can still act on it.
                    Submit();

                    return true;
                }
        }

        return false;
    }

    private void buttonImage_OnPointerEnter(PointerEventData pointerEventData)
    {
        OnSavedGameSlotSelect.Dispatch(this);
    }

    private void buttonImage_OnPointerExit(PointerEventData pointerEventData)
    {
    }

    private void buttonImage_OnPointerDown(PointerEventData pointerEventData)
    {
        // Only the left button reacts. The selected colour shows during the press even when the
        // slot is not selected.
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            buttonImage.color = newGameTextMesh.color = titleTextMesh.color = detailsTextMesh.color = timestampTextMesh.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor;
        }
    }

    private void buttonImage_OnPointerUp(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            // Undoes the press tint by reapplying the colour UpdateView derives from isSelected.
            UpdateView();
        }
    }

    private void buttonImage_OnPointerClick(PointerEventData pointerEventData)
    {
        if (pointerEventData.button == PointerEventData.InputButton.Left)
        {
            Submit();
        }
    }

    private void Submit()
    {
        OnSavedGameSlotSubmit.Dispatch(this);
    }
}
