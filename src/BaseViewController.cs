/*
 * Fades a view's canvas group in or out over 0.25 seconds, enabling the canvas before fading in
 * and optionally disabling it after fading out, with optional subclass hooks and a completion
 * callback.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class BaseViewController : MonoBehaviour {

	[SerializeField]
	protected Canvas canvas;

	[SerializeField]
	protected CanvasGroup canvasGroup;

	bool isShown;

	protected virtual void OnShow(){
	}
	
	protected virtual void OnHide(){
	}
	
	public bool IsShown(){
		return isShown;
	}

	public void Show( Action done = null, bool runImplCallback = true ){

		if (runImplCallback) {
			OnShow ();
		}

		isShown = true;
		canvas.enabled = true;
        
        // Killing the running fade first means an unfinished Hide never reaches its OnComplete, so
        // it cannot disable the canvas after this fade-in.
        canvasGroup.DOKill();
		canvasGroup.DOFade (1f, 0.25f).OnComplete( () => {
			if( done != null ) done();	
		});
	}

	public void Hide( Action done = null, bool runImplCallback = true, bool turnOffCanvas = true){
		if (runImplCallback) {
			OnHide ();
		}

		isShown = false;
		
        canvasGroup.DOKill();
		canvasGroup.DOFade (0f, 0.25f).OnComplete( () => {
			if(turnOffCanvas){
				canvas.enabled = false;
			}
			if( done != null ) done();
		});
	}
}
