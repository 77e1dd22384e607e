/*
 * Gives a UI button a press-and-hover scale animation that responds both to pointer events and to
 * a Rewired action. OnEnable hooks pointer relays on the Button and registers with Bootstrap for
 * per-frame DoUpdate calls. OnDisable undoes both, so the listeners and the update subscription
 * exist only while the component is enabled. Pointer enter scales to 1.1, and a left press or the
 * bound action going down scales to 0.9. Exit, release or action up tween back to 1, each tween
 * taking 0.1 seconds on whichever of the image and label are assigned.
 */
using DG.Tweening;
using TMPro;
using Gardaro.Platforms;
using System;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AnimatedButton : MonoBehaviour, IUpdateable
{
    [SerializeField] public Button button;
    [SerializeField] public Image image;
    [SerializeField] TextMeshProUGUI textMesh;

    /// <summary>
    /// Player index used only in two-player mode; otherwise DoUpdate reads player 0. A value of -1
    /// turns controller polling off.
    /// </summary>
    [SerializeField, ActionIdProperty(typeof(RewiredConsts.Player))]
    private int playerId;

    [SerializeField, ActionIdProperty(typeof(RewiredConsts.Action))]
    private int actionId;

    /// <summary>
    /// When set, DoUpdate watches the negative side of the action's axis instead of the positive
    /// button state.
    /// </summary>
    [SerializeField] bool isNegative;

    /// <summary>
    /// Suppresses only the hover enlargement; pointer presses still shrink the button.
    /// </summary>
    public bool disableMouseOver;

    private bool _enableButtonUpdate = true;
    public bool enableButtonUpdate
    {   get { return _enableButtonUpdate; }
        // Turning updates off also tweens back to scale 1, so a button frozen mid-press does not
        // stay shrunk.
        set { if (!value) { RevertToOriginalScale(); } _enableButtonUpdate = value; }
    }

    public int ActionID
    {
        get 
        {
            // The values 14 and 15 are not used directly but are replaced by the ids PS4Utility
            // returns; any other value passes through unchanged.
            if (actionId == 14)
            {
                return PS4Utility.GetSubmitActionId();
            }
            else
            if (actionId == 15)
            {
                return PS4Utility.GetCancelActionId();
            }
            return actionId; 
        }
    }

    public void SetButtonSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }

    public void SetPlayerId(int playerId)
    {
        this.playerId = playerId;
    }

    private void OnEnable()
    {
        button.OnPointerEnterAsRelay().AddListener(OnPointerEnter);
        button.OnPointerExitAsRelay().AddListener(OnPointerExit);
        button.OnPointerDownAsRelay().AddListener(OnPointerDown);
        button.OnPointerUpAsRelay().AddListener(OnPointerUp);
        Bootstrap.SubscribeUpdate(this);
    }

    private void OnDisable()
    {
        button.OnPointerEnterAsRelay().RemoveListener(OnPointerEnter);
        button.OnPointerExitAsRelay().RemoveListener(OnPointerExit);
        button.OnPointerDownAsRelay().RemoveListener(OnPointerDown);
        button.OnPointerUpAsRelay().RemoveListener(OnPointerUp);
        Bootstrap.UnsubscribeUpdate(this);
    }

    public void DoUpdate()
    {
        if (!enableButtonUpdate)
            return;

        // -1 in either id means there is no controller binding, so polling stops before any
        // Rewired lookup.
        if (this.playerId == -1 || ActionID == -1)
            return;

        var playerId = Contexts.sharedInstance.gameState.IsTwoPlayerMode() ? this.playerId : 0;
        Player player = ReInput.players.GetPlayer(playerId);
        // Down and up are separate checks: a press shrinks the button through OnButtonDown and the
        // matching release reverts it through OnButtonUp.
        if ((isNegative ? player.GetNegativeButtonDown(ActionID) : player.GetButtonDown(ActionID)))
        {
            OnButtonDown();
        }

        if ((isNegative ? player.GetNegativeButtonUp(ActionID) : player.GetButtonUp(ActionID)))
        {
            OnButtonUp();
        }
    }

    void OnPointerEnter(PointerEventData eventData)
    {
        if (!disableMouseOver)
        {
            ScaleUp();
        }
    }

    void OnPointerExit(PointerEventData eventData)
    {
        RevertToOriginalScale();
    }

    void OnPointerDown(PointerEventData eventData)
    {
        // Only the left button animates, so right or middle clicks leave the scale alone.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            ScaleDown();
        }
    }

    void OnPointerUp(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            RevertToOriginalScale();
        }
    }

    void OnButtonDown()
    {
        ScaleDown();
    }

    void OnButtonUp()
    {
        RevertToOriginalScale();
    }

    void ScaleDown()
    {
        if (image != null)
        {
            // SetUpdate(true) runs the tween independently of Time.timeScale, so the feedback
            // still plays while time is scaled to zero.
            image.rectTransform.DOScale(0.9f, 0.1f).SetUpdate(true);
        }
        if (textMesh != null)
        {
            textMesh.DOScale(0.9f, 0.1f).SetUpdate(true);
        }
    }

    void ScaleUp()
    {
        if (image != null)
        {
            image.rectTransform.DOScale(1.1f, 0.1f).SetUpdate(true);
        }
        if (textMesh != null)
        {
            textMesh.DOScale(1.1f, 0.1f).SetUpdate(true);
        }
    }

    void RevertToOriginalScale()
    {
        if (image != null)
        {
            image.rectTransform.DOScale(1f, 0.1f).SetUpdate(true);
        }
        if (textMesh != null)
        {
            textMesh.DOScale(1f, 0.1f).SetUpdate(true);
        }
    }
}
