/*
 * One title-menu entry that forwards pointer events from its Button to relays the owning menu
 * listens to. A left click or a Submit action becomes OnMenuItemSubmit. Selection, tracked by the
 * InventoryMenuItem base, fades a cursor in or out and scales the text. UpdateView colours the
 * text and cursor by selection and ButtonState. Activation decides whether selecting starts the
 * arrow animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Sigtrap.Relays;
using Entitas;
using DG.Tweening;
using TMPro;
using UnityEngine.EventSystems;

public class TitleSceneMenuItemView : InventoryMenuItem
{
	[SerializeField]
	Button button;

	[SerializeField]
	Image cursor;

	[SerializeField]
	TextMeshProUGUI textMesh;

	[SerializeField]
	StaticAnimation arrowAnimation;

	[SerializeField]
	RectTransform rectTransform;

	/// <summary>
	/// Both a controller Submit and a left click dispatch this, and a Disabled state does not stop
	/// it.
	/// </summary>
	public Relay OnMenuItemSubmit = new Relay ();

	Vector3 cachedAnchoredPosition;

	ButtonState state;
	/// <summary>
	/// This gates only the starting of the arrow on select; deselect always stops it.
	/// </summary>
	bool isActivated;

	public void Activate(){
		isActivated = true;
		arrowAnimation.StartAnimation ();
	}

	public void Deactivate(){
		isActivated = false;
		arrowAnimation.EndAnimation ();
	}

	/// <summary>
	/// Listeners are bound in OnEnable and unbound in OnDisable, so an inactive item, such as a
	/// hidden quit entry, forwards no pointer events.
	/// </summary>
	void OnEnable(){
		button.OnPointerEnterAsRelay().AddListener(button_OnPointerEnter);
		button.OnPointerExitAsRelay().AddListener(button_OnPointerExit);
		button.OnPointerDownAsRelay().AddListener(button_OnPointerDown);
		button.OnPointerUpAsRelay().AddListener(button_OnPointerUp);
		button.OnPointerClickAsRelay().AddListener(button_OnPointerClick);		
	}

	void OnDisable(){
		button.OnPointerEnterAsRelay().RemoveListener(button_OnPointerEnter);
		button.OnPointerExitAsRelay().RemoveListener(button_OnPointerExit);
		button.OnPointerDownAsRelay().RemoveListener(button_OnPointerDown);
		button.OnPointerUpAsRelay().RemoveListener(button_OnPointerUp);
		button.OnPointerClickAsRelay().RemoveListener(button_OnPointerClick);
	}

	public void SetState(ButtonState state){
		this.state = state;
		UpdateView();
	}

	#region InventoryMenuItem Implementation

	protected override void OnSelect (){
		cursor.DOKill();
		cursor.DOFade(1f, 0.1f);
		if (isActivated) {
			arrowAnimation.StartAnimation ();
		}
		textMesh.DOScale (1.15f, 0.15f);
	}
	
	protected override void OnDeselect(){
		cursor.DOKill();
		cursor.DOFade(0f, 0.1f);
		arrowAnimation.EndAnimation ();
		textMesh.DOScale (1f, 0.15f);
	}

	public override bool HandleInput( int playerId, UIInputActions action ){
		if(action == UIInputActions.Submit){
			Submit();
			return true;
		}
		return false;
	}

	public override void UpdateView (){
		// Selection picks the selected or enabled colour. A Disabled state then overrides both
		// colours, while cursor visibility still follows selection.
		var color = isSelected ? SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor : SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor;

		textMesh.color = color;
		cursor.enabled = isSelected;
		cursor.color = color;

		if(state == ButtonState.Disabled){
			cursor.color = textMesh.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.disabledColor;
		}
	}

	#endregion

	// =============== Button Events =============== //

	void button_OnPointerEnter(PointerEventData pointerEventData){
		OnPointerEnterRelay.Dispatch( pointerEventData );
	}
    
	void button_OnPointerExit(PointerEventData pointerEventData){
	}

	void button_OnPointerDown(PointerEventData pointerEventData){
		// A left press shows the pressed colour and shrinks the text to 0.9. The matching release
		// restores it through UpdateView and scale 1.
		if (pointerEventData.button == PointerEventData.InputButton.Left) {
			if(state == ButtonState.Disabled){
				textMesh.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.disabledColor;
			}else{
				textMesh.color = SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor;
			}
			textMesh.DOScale (0.9f, 0.15f);
		}
	}
    
	void button_OnPointerUp(PointerEventData pointerEventData){
		if (pointerEventData.button == PointerEventData.InputButton.Left) {
			UpdateView ();
			textMesh.DOScale (1f, 0.15f);
		}
	}

	void button_OnPointerClick(PointerEventData pointerEventData){
		if (pointerEventData.button == PointerEventData.InputButton.Left) {
			Submit ();
		}
	}

	// =============== Button Interactivity =============== //

	void Submit(){
		OnMenuItemSubmit.Dispatch();
	}

	public void PlayNegativeSubmit(){
		// DOKill(true) completes any running tween first, so the position cached in OnStart is the
		// resting one.
		rectTransform.DOKill( true );
		// The punch shakes 5 units horizontally for 0.5 seconds on unscaled time. Its end restores
		// the cached position, so repeated punches do not drift.
		rectTransform.DOPunchAnchorPos( new Vector2( 5f, 0f ), 0.5f, 10, 1f).SetUpdate( true ).OnStart( () => {
			cachedAnchoredPosition = rectTransform.anchoredPosition;
		}).OnComplete( () => {
			rectTransform.anchoredPosition = cachedAnchoredPosition;
		});

		Contexts.sharedInstance.audio.CreateSFX( SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX );
	}
}
