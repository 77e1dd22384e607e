/*
 * A single difficulty card. A pointer entering its panel is forwarded to OnPointerEnterRelay,
 * which the panel uses for hover selection. A left click or a Submit action dispatches
 * OnMenuItemSubmit with this view. UpdateView shows the button hint and a pulsing glow while
 * isSelected is true, and otherwise hides the hint and fades the glow out. Initialize and Teardown
 * add and remove the same three panel listeners.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameDifficultyView : InventoryMenuItem
{
    //========================================================================//
    // [CALLBACKS]
    //========================================================================//
    public Relay<GameDifficultyView> OnMenuItemSubmit = new Relay<GameDifficultyView>();

    //========================================================================//
    // [HIERARCHY REFERENCES]
    //========================================================================//
    [Header("References")]
    [SerializeField]
    private Image panel;
    [SerializeField]
    private Image glow;
    [SerializeField]
    private ButtonHint buttonHint;

    public void Initialize()
    {
        panel
            .OnPointerEnterAsRelay()
            .AddListener(panel_OnPointerEnter);

        panel
            .OnPointerExitAsRelay()
            .AddListener(panel_OnPointerExit);

        panel
            .OnPointerClickAsRelay()
            .AddListener(panel_OnPointerClick);
    }

    public void Teardown()
    {
        panel
            .OnPointerEnterAsRelay()
            .RemoveListener(panel_OnPointerEnter);

        panel
            .OnPointerExitAsRelay()
            .RemoveListener(panel_OnPointerExit);

        panel
            .OnPointerClickAsRelay()
            .RemoveListener(panel_OnPointerClick);
    }

    public override bool HandleInput(int playerId, UIInputActions action)
    {
        if(action == UIInputActions.Submit)
        {
            Submit();
            // Returning true tells the panel the action was used, so the panel does no navigation
            // for it.
            return true;
        }

        return false;
    }

    public override void UpdateView()
    {
        if(isSelected)
        {
            buttonHint.Show();
        }
        else
        {
            buttonHint.Hide();
        }

        if(isSelected)
        {
            // DOKill stops any running glow tween first; without it the endless yoyo loop would
            // keep running next to the new tween.
            glow.DOKill();

            glow.SetAlpha(0.0f);
            // A loop count of -1 repeats forever, and Yoyo fades in and out every 0.5 s.
            glow.DOFade(1.0f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        }
        else
        {
            glow.DOKill();

            // The fade starts from the current alpha, so a card deselected mid-pulse fades out
            // smoothly.
            glow.DOFade(0.0f, 0.5f);
        }
    }

    //========================================================================//
    // [CALLBACKS]
    //========================================================================//
    private void panel_OnPointerEnter(PointerEventData eventData) {
        OnPointerEnterRelay.Dispatch(eventData);
    }

    private void panel_OnPointerExit(PointerEventData eventData) {
    }

    private void panel_OnPointerClick(PointerEventData eventData)
    {
        // Only left clicks submit.
        if(eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }

        Submit();
    }

    //========================================================================//
    // [METHODS]
    //========================================================================//
    private void Submit()
    {
        OnMenuItemSubmit.Dispatch(this);
    }
}
