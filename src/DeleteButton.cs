/*
 * Wraps a UI button that reports left clicks and hovers through its own relays and switches its
 * look between enabled and disabled. Initialize adds the pointer listeners and Teardown removes
 * them, so each Initialize needs a matching Teardown. Show and Hide toggle the whole object.
 */
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DeleteButton : MonoBehaviour
{
    public Relay OnDeleteButtonClick = new Relay();
    public Relay<PointerEventData> OnDeleteButtonEnter = new Relay<PointerEventData>();

    [SerializeField]
    private Button button;
    [SerializeField]
    private TextMeshProUGUI hitbox;
    [SerializeField]
    private AnimatedButton animatedButton;
    [SerializeField]
    private ButtonHint buttonHint;

    public void Initialize()
    {
        button.OnPointerEnterAsRelay().AddListener(deleteButton_OnPointerEnter);
        button.OnPointerClickAsRelay().AddListener(deleteButton_OnPointerClick);
    }

    public void Teardown()
    {
        button.OnPointerEnterAsRelay().RemoveListener(deleteButton_OnPointerEnter);
        button.OnPointerClickAsRelay().RemoveListener(deleteButton_OnPointerClick);
    }

    public void UpdateView()
    {
        // Passes -1 as the player index, the same value GridCellViewController uses for its
        // single-player hint.
        buttonHint.UpdateView(-1, true);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SetButtonState(ButtonState state)
    {
        // Enabled restores white, the button animation and the hint; Disabled greys the image,
        // stops the animation and hides the hint. Any other ButtonState value leaves the look
        // unchanged.
        switch (state)
        {
            case ButtonState.Enabled:
                button.image.color = Color.white;
                animatedButton.enableButtonUpdate = true;
                buttonHint.Show();
                break;
            case ButtonState.Disabled:
                button.image.color = Color.gray;
                animatedButton.enableButtonUpdate = false;
                buttonHint.Hide();
                break;
        }
    }

    void deleteButton_OnPointerEnter(PointerEventData eventData)
    {
        OnDeleteButtonEnter.Dispatch(eventData);
    }

    void deleteButton_OnPointerClick(PointerEventData eventData)
    {
        // Only the left button dispatches, and the relay fires before the button sound is created.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            OnDeleteButtonClick.Dispatch();
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
        }
    }
}
