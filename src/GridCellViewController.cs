/*
 * Draws one inventory grid cell (item sprite, tier or equipped box, owner icons, player cursors,
 * selection glow and button hint) and turns pointer input into cell relays. Callers set state with
 * SetItemImage and SetValues, then call UpdateView, which shows the button only when a sprite is
 * present. SetValues keeps the previous selection flags so that, when both players select the
 * cell, the hint depends on who held it before. The animator runs only while someone selects the
 * cell, and OnEnable and OnDisable add and remove the pointer listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.EventSystems;
using Sigtrap.Relays;

public class GridCellViewController : MonoBehaviour {
    public Relay<GridCellViewController> OnCellEnter = new Relay<GridCellViewController>();
    public Relay<GridCellViewController> OnCellExit = new Relay<GridCellViewController>();
    public Relay<GridCellViewController> OnCellClick = new Relay<GridCellViewController>();

    public bool isTwoPlayerMode;

    public Sprite itemImageSprite;

    public bool isSelectedByP1;
    public bool isSelectedByP2;
    public Owner itemOwner;
    public ItemTier itemTier;

    [SerializeField]
    Button button;
    [SerializeField]
    Image nativeSizeItemImage;
    [SerializeField]
    Image itemImage;
    [SerializeField]
    Image p1Cursor;
    [SerializeField]
    Image p2Cursor;
    [SerializeField]
    Image equippedOnCharacterIcon;
    [SerializeField]
    TextMeshProUGUI hitbox;
    [SerializeField]
    Image glowImage;
    [SerializeField]
    Image itemButtonImage;
    [SerializeField]
    RectTransform itemButtonRectTransform;
    [SerializeField]
    Animator animatorRoot;
    [SerializeField]
    ButtonHint buttonHint;

    bool wasSelectedByP1;
    bool wasSelectedByP2;
    bool isDirty;
    bool inSpellEquipMode;

    /// <summary>
    /// The state hashes are computed once per instance, so Play does not hash the state names on
    /// each call.
    /// </summary>
    private int selectedHash = Animator.StringToHash("SelectedPulse");
    private int equipModeHash = Animator.StringToHash("EquipModePulse");

    [SerializeField]
    Image faceIcon;

    void Awake() {
        // The animator starts off; SetValues turns it on only while a player selects the cell, and
        // OnDisable turns it off again.
        animatorRoot.enabled = false;
    }

    void OnEnable() {
        button.OnPointerEnterAsRelay().AddListener(GridCellViewController_OnPointerEnter);
        button.OnPointerExitAsRelay().AddListener(GridCellViewController_OnPointerExit);
        button.OnPointerUpAsRelay().AddListener(GridCellViewController_OnPointerUp);
        button.OnPointerDownAsRelay().AddListener(GridCellViewController_OnPointerDown);
        button.OnPointerClickAsRelay().AddListener(GridCellViewController_OnPointerClick);
    }

    void OnDisable() {
        button.OnPointerEnterAsRelay().RemoveListener(GridCellViewController_OnPointerEnter);
        button.OnPointerExitAsRelay().RemoveListener(GridCellViewController_OnPointerExit);
        button.OnPointerUpAsRelay().RemoveListener(GridCellViewController_OnPointerUp);
        button.OnPointerDownAsRelay().RemoveListener(GridCellViewController_OnPointerDown);
        button.OnPointerClickAsRelay().RemoveListener(GridCellViewController_OnPointerClick);

        animatorRoot.enabled = false;
    }

    /// <summary>
    /// Clears the sprite and selection and marks the cell unowned Common; because the sprite is now
    /// null, UpdateView hides the button.
    /// </summary>
    public void Reset() {
        SetItemImage(null);
        SetValues(false, false, Owner.None, ItemTier.Common);
        UpdateView();
    }

    public void SetValues(bool isSelectedByP1, bool isSelectedByP2, Owner itemOwner, ItemTier itemTier) {
        // The old flags are saved before being overwritten; ShowButton reads them to pick a hint
        // when both players select this cell.
        wasSelectedByP1 = this.isSelectedByP1;
        wasSelectedByP2 = this.isSelectedByP2;
        this.isSelectedByP1 = isSelectedByP1;
        this.isSelectedByP2 = isSelectedByP2;
        this.itemOwner = itemOwner;
        this.itemTier = itemTier;

        // Unowned items get the box for their tier; owned items all share the equipped sprite,
        // whatever their tier.
        itemButtonImage.sprite = itemOwner == Owner.None ? UIUtils.GetInventoryBoxForTier(itemTier) : SingletonScriptableObject<InventoryConfig>.Instance.gridCellEquippedSprite;

        Sprite equippedIcon = null;
        Sprite playerFaceSprite = null;
        // Cat takes the P1 cursor sprite as its face and Dog takes the P2 one, each with its own
        // equipped box.
        if (itemOwner == Owner.Cat) {
            equippedIcon = SingletonScriptableObject<InventoryConfig>.Instance.catEquippedButtonBox;
            playerFaceSprite = SingletonScriptableObject<InventoryConfig>.Instance.twoPlayerP1Cursor;
        }
        if (itemOwner == Owner.Dog) {
            equippedIcon = SingletonScriptableObject<InventoryConfig>.Instance.dogEquippedButtonBox;
            playerFaceSprite = SingletonScriptableObject<InventoryConfig>.Instance.twoPlayerP2Cursor;
        }

        equippedOnCharacterIcon.sprite = equippedIcon;
        faceIcon.sprite = playerFaceSprite;
        faceIcon.enabled = itemOwner != Owner.None;

        // Equip mode is dropped once no player selects the cell, so a later selection plays the
        // normal pulse unless SetIsInSpellEquipMode runs again.
        if (!isSelectedByP1 && !isSelectedByP2) {
            inSpellEquipMode = false;
        }

        animatorRoot.enabled = isSelectedByP1 || isSelectedByP2;
    }

    /// <summary>
    /// Both images receive the sprite and native size; useNativeSize decides which one is visible,
    /// and both are then scaled to 80%.
    /// </summary>
    public void SetItemImage(Sprite sprite, bool useNativeSize=false) {
        itemImageSprite = sprite;
        itemImage.sprite = itemImageSprite;
        itemImage.SetNativeSize();
        nativeSizeItemImage.sprite = itemImageSprite;
        nativeSizeItemImage.SetNativeSize();

        itemImage.enabled = !useNativeSize;
        nativeSizeItemImage.enabled = useNativeSize;

        itemImage.transform.localScale = Vector3.one * 0.8f;
        nativeSizeItemImage.transform.localScale = Vector3.one * 0.8f;
    }

    public void UpdateView() {
        if (itemImageSprite != null) {
            ShowButton();
        } else {
            HideButton();
        }
    }

    public void SetIsInSpellEquipMode(bool inEquipMode) {
        inSpellEquipMode = inEquipMode;
    }

    public void Shake() {
        // Killing running tweens and resetting scale and position first stops repeated shakes from
        // piling up offsets; the punch moves 5 units sideways over 0.5 seconds with 10 vibrations,
        // on unscaled time.
        itemButtonRectTransform.DOKill();
        itemButtonRectTransform.localScale = Vector3.one;
        itemButtonRectTransform.anchoredPosition = Vector2.zero;
        itemButtonRectTransform.DOPunchAnchorPos(new Vector2(5f, 0f), 0.5f, 10, 1f).SetUpdate(true);
    }

    void ShowButton() {
        itemButtonImage.enabled = true;

        bool anyoneSelected = isSelectedByP1 || isSelectedByP2;
        glowImage.enabled = anyoneSelected;
        // The animator is rebound and replayed only when its object is active in the hierarchy;
        // equip mode plays the equip pulse instead of the selected pulse.
        if (animatorRoot.gameObject.activeInHierarchy) {
            animatorRoot.Rebind();
            if (anyoneSelected) {
                if (inSpellEquipMode) {
                    animatorRoot.Play(equipModeHash);
                } else {
                    animatorRoot.Play(selectedHash);
                }
            }
        }

        // Player cursors appear only in two-player mode, even when a selection flag is set.
        p1Cursor.enabled = isSelectedByP1 && isTwoPlayerMode;
        p2Cursor.enabled = isSelectedByP2 && isTwoPlayerMode;
        equippedOnCharacterIcon.enabled = itemOwner != Owner.None;
        hitbox.enabled = true;

        if (anyoneSelected) {
            buttonHint.Show();
        } else {
            buttonHint.Hide();
        }

        // Hint index 0 means P1, 1 means P2 and -1 single player. If both players select the cell,
        // P2 holding it before gives 0 and otherwise P1 holding it gives 1; if neither held it
        // before, the hint view is left as it was.
        if (isTwoPlayerMode) {
            // Both selected
            if (isSelectedByP1 && isSelectedByP2) {
                if (wasSelectedByP2 && isSelectedByP1) {
                    buttonHint.UpdateView(0, true);
                    return;
                }
                if (wasSelectedByP1 && isSelectedByP2) {
                    buttonHint.UpdateView(1, true);
                    return;
                }
            }
            else {
                // Only P1 selected
                if (isSelectedByP1) {
                    // With only P1 selecting, the hint shows index 0; with only P2, the next
                    // branch shows index 1.
                    buttonHint.UpdateView(0, true);
                }

                // Only P2 selected
                if (isSelectedByP2 && isTwoPlayerMode) {
                    buttonHint.UpdateView(1, true);
                    return;
                }
            }
        } else { // Single Player mode
            buttonHint.UpdateView(-1, true);
        }
    }

    /// <summary>
    /// The item images and face icon are not touched here; they keep what SetItemImage and
    /// SetValues last set.
    /// </summary>
    void HideButton() {
        itemButtonImage.enabled = false;
        glowImage.enabled = false;
        p1Cursor.enabled = false;
        p2Cursor.enabled = false;
        equippedOnCharacterIcon.enabled = false;
        hitbox.enabled = false;
        buttonHint.Hide();
    }

	void GridCellViewController_OnPointerEnter(PointerEventData eventData) {
        OnCellEnter.Dispatch(this);
	}

	void GridCellViewController_OnPointerExit(PointerEventData eventData) {
        OnCellExit.Dispatch(this);
	}

	void GridCellViewController_OnPointerClick(PointerEventData eventData) {
        // Clicks dispatch only for the left button, while enter and exit dispatch for any pointer.
        if (eventData.button == PointerEventData.InputButton.Left) {
            OnCellClick.Dispatch(this);
        }
	}

    void GridCellViewController_OnPointerDown(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            // Pressing shrinks the button to 90% and releasing restores it to 100%, each over 0.1
            // seconds on unscaled time and only for the left button.
            itemButtonRectTransform.DOScale(0.9f, 0.1f).SetUpdate(true);
        }
    }

    void GridCellViewController_OnPointerUp(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            itemButtonRectTransform.DOScale(1f, 0.1f).SetUpdate(true);
        }
    }
}
