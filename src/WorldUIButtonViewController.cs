/*
 * A screen-space interaction button that tracks a world point, fades with the input state and
 * reports clicks as interact commands. Each LateUpdate it converts `position` to canvas space and
 * adds `offsetY`. While it is registered as an input-state listener, it is visible and clickable
 * only in the World state. A click plays the press animation, adds an interact command to the
 * player-0 entity and unregisters the listener. `Execute` sets the disabled look from key
 * ownership, game-state flags and `isInteractable`. `HideAndDestroy` only starts the Disappear
 * animation; the handler's `OnHide` event then disables the components and calls the inherited
 * `Destroy`.
 */
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Gardaro.Core;

public class WorldUIButtonViewController : PoolableMonoBehaviour, IInputStateListener
{
    [SerializeField] Canvas canvas;
    [SerializeField] GraphicRaycaster raycaster;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] Animator animator;

    public enum ButtonIcon
    {
        Cave,
        SaveStone,
        Chest,
        Inspect
    }

    [Header("[ Components ]")]
    [SerializeField] Image icon;
    [SerializeField] Image buttonImage;
    [SerializeField] Image buttonShadow;
    [SerializeField] Button button;
    [SerializeField] TextMeshProUGUI text;
    [SerializeField] Image cannotEnter;
    [SerializeField] ButtonHint buttonHint;

    [Header("[ Sprite References ]")]
    [SerializeField] Sprite caveIconSprite;
    [SerializeField] Sprite saveStoneIconSprite;
    [SerializeField] Sprite chestIconSprite;
    [SerializeField] Sprite inspectIconSprite;
    [SerializeField] Sprite disabledSprite;
    [SerializeField] Sprite noKeySprite;

    [Header("[ Event Handler ]")]
    [SerializeField] WorldUIAnimationEventHandler handler;

    /// <summary>
    /// Hashed once and shared by every instance, so `Play` never hashes the state names again.
    /// </summary>
    private static int appearHash = Animator.StringToHash("Appear");
    private static int hideHash = Animator.StringToHash("Disappear");
    private static int pressHash = Animator.StringToHash("Press");

    /// <summary>
    /// World-space anchor set by callers; it is read on every LateUpdate, so changing it moves the
    /// button on the next frame.
    /// </summary>
    public Vector3 position;
    /// <summary>
    /// Added after the canvas conversion, so it is in canvas units, not world units.
    /// </summary>
    [SerializeField] private float offsetY;

    /// <summary>
    /// Null means no key is required: `Execute` then treats the key check as passed.
    /// </summary>
    private KeyID keyID;
    /// <summary>
    /// When false, `Execute` shows the disabled state whatever the key or the flags say.
    /// </summary>
    private bool isInteractable = false;

    public void ShowText(string text)
    {
        this.text.enabled = true;
        this.text.SetText(text);
    }

    public void HideText()
    {
        text.enabled = false;
    }

    /// <summary>
    /// Any value not listed falls back to the cave sprite. `SetNativeSize` resizes the image to
    /// each sprite's own pixel size.
    /// </summary>
    public void SetIcon(ButtonIcon icon)
    {
        switch (icon)
        {
            case ButtonIcon.Cave:
                this.icon.sprite = caveIconSprite;
                break;
            case ButtonIcon.SaveStone:
                this.icon.sprite = saveStoneIconSprite;
                break;
            case ButtonIcon.Chest:
                this.icon.sprite = chestIconSprite;
                break;
            case ButtonIcon.Inspect:
                this.icon.sprite = inspectIconSprite;
                break;
            default:
                this.icon.sprite = caveIconSprite;
                break;
        }

        this.icon.SetNativeSize();
    }

    /// <summary>
    /// The handler and click subscriptions are never removed in this class, so they are added only
    /// in this hook.
    /// </summary>
    protected internal override void OnCreateInstance()
    {
        // A disabled behaviour gets no LateUpdate calls, so an idle instance stops repositioning
        // itself.
        enabled = false;
        DisableComponents();
        handler.OnShow += Handler_OnShow;
        handler.OnHide += Handler_OnHide;
        button.onClick.AddListener(OnClick);
    }

    protected internal override void OnGetInstance()
    {
        enabled = true;
        isInteractable = true;
        EnableComponents();
        // The alpha is set directly rather than tweened, so a reused button starts at the right
        // visibility and does not fade in from its old alpha.
        canvasGroup.alpha = Contexts.sharedInstance.input.inputState.value == InputState.World ? 1
                                                                                               : 0;
        Contexts.sharedInstance.input.inputStateEntity.AddInputStateListener(this);
        // Raycast blocking and interactability follow the same World check as the alpha, so an
        // invisible button cannot be clicked.
        canvasGroup.blocksRaycasts = canvasGroup.interactable = Contexts.sharedInstance.input.inputState.value == InputState.World;
    }

    protected internal override void OnReturnInstance()
    {
        enabled = false;
        DisableComponents();
    }

    private void OnClick()
    {
        PlayPressAnimation();
        // The command carries the click time and always targets player id 0.
        Contexts.sharedInstance.game.GetEntityWithPlayerId(0).AddInteractCommand(Time.time);
        // After a click, later input-state changes no longer fade or block this button.
        Contexts.sharedInstance.input.inputStateEntity.RemoveInputStateListener(this);
    }

    public void PlayShowAnimation()
    {
        animator.Play(appearHash);
    }

    public void PlayHideAnimation()
    {
        animator.Play(hideHash);
    }

    public void PlayPressAnimation()
    {
        animator.Play(pressHash);
    }

    /// <summary>
    /// Only stores the value; it takes effect at the next `Execute`.
    /// </summary>
    public void SetInteractable(bool value)
    {
        isInteractable = value;
    }

    public void Show()
    {
        EnableComponents();
        PlayShowAnimation();
    }

    /// <summary>
    /// Teardown is not done here: `Handler_OnHide` runs it once the handler raises `OnHide`.
    /// </summary>
    public void HideAndDestroy()
    {
        PlayHideAnimation();
    }

    public void SetKey(KeyID key)
    {
        this.keyID = key;
    }

    /// <summary>
    /// Worked case: a key is set and the player lacks it, so the sprite becomes `noKeySprite` and
    /// the state is inactive. With the key owned but `CannotInteract` set, the sprite is
    /// `disabledSprite` and the state is still inactive. The `isInteractable` check runs last, so
    /// it forces `disabledSprite` even over `noKeySprite`. An inactive state sets Blend to 1, an
    /// active one to 0.
    /// </summary>
    public void Execute()
    {
        buttonHint.UpdateView(-1);
        bool key = keyID == null || Contexts.sharedInstance.gameState.PlayerHasKey(keyID);
        if (!key)
        {
            cannotEnter.sprite = noKeySprite;
        }
        else
        {
            cannotEnter.sprite = disabledSprite;
        }
        bool inactive = Contexts.sharedInstance.gameState.HasGameStateFlag(GameStateFlags.CannotInteract) || Contexts.sharedInstance.gameState.HasGameStateFlag(GameStateFlags.TriggersOff) || !key;
        if (!isInteractable)
        {
            cannotEnter.sprite = disabledSprite;
            inactive = true;
        }
        animator.SetBool("IsDisabled", inactive);
        animator.SetFloat("Blend", inactive ? 1 : 0);
    }

    private void LateUpdate()
    {
        Vector3 desiredPosition = Contexts.sharedInstance.gUI.gUIBase.value.WorldToCanvasPoint(position);
        desiredPosition.y += offsetY;
        transform.position = desiredPosition;
    }

    private void Handler_OnShow()
    {

    }

    private void Handler_OnHide()
    {
        DisableComponents();
        Destroy();
    }

    public void OnInputState(InputEntity entity, InputState value)
    {
        // Killing the running tween first keeps quick state changes from leaving two fades
        // fighting over the alpha.
        canvasGroup.DOKill();
        canvasGroup.DOFade(value == InputState.World ? 1 : 0, 0.35f);
        canvasGroup.blocksRaycasts = canvasGroup.interactable = value == InputState.World;
    }

    /// <summary>
    /// Turns on only the canvas, the raycaster, the animator, the icon, the button image and the
    /// hint. The text stays off until `ShowText`.
    /// </summary>
    private void EnableComponents()
    {
        canvas.enabled = true;
        raycaster.enabled = true;
        animator.enabled = true;
        icon.enabled = true;
        buttonImage.enabled = true;
        buttonHint.Show();
    }

    private void DisableComponents()
    {
        canvas.enabled = false;
        raycaster.enabled = false;
        animator.enabled = false;
        icon.enabled = false;
        buttonImage.enabled = false;
        buttonShadow.enabled = false;
        text.enabled = false;
        cannotEnter.enabled = false;
        buttonHint.Hide();
    }
}
