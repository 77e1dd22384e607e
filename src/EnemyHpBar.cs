/*
 * Pooled world-space health bar for an enemy. Awake caches the transforms and points the canvas at
 * the game camera. Callers then place the bar with UpdatePosition, set its width with UpdateSize
 * and show health with UpdateBar. UpdateBar reads the current rect width, so UpdateSize should run
 * first for the fill to match the bar. ShowIcon toggles a pulsing icon.
 */
using UnityEngine;
using UnityEngine.UI;
using CatQuest.Data;
using CQ2;
using CatQuest.Extension;
using DG.Tweening;

public class EnemyHpBar : Gardaro.Core.PoolableMonoBehaviour
{
	private readonly float widthToSizeRatio = 0.6f;
	private readonly float baseScale = 1.75f;

	[SerializeField]
	protected Image backgroundBar;
	[SerializeField]
	protected Image foregroundBar;
	[SerializeField]
	protected Image midgroundBar;
	[SerializeField]
	protected Image icon;

	private RectTransform rectTransform;
	private RectTransform iconRectTransform;
	private Vector3 cachedIconScale;

	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		iconRectTransform = icon.rectTransform;
		cachedIconScale = iconRectTransform.localScale;

		Canvas canvas = GetComponent<Canvas>();
		canvas.worldCamera = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera;
	}

	public void UpdatePosition(Vector3 position, float yDisplacement)
	{
		Contexts gameContext = Contexts.sharedInstance;
		Vector3 viewportPosition = gameContext.gUI.gUIBase.value.WorldToCanvasPoint(position);
		viewportPosition.y += yDisplacement;

		rectTransform.position = viewportPosition;
	}

	public void UpdateSize(float size)
	{
		// Width follows the given size and height stays fixed. A size of 2 gives a width of 1.2,
		// and the whole bar is then scaled by 1.75.
		rectTransform.sizeDelta = new Vector2(widthToSizeRatio * size, 0.08f);
		transform.localScale = new Vector3(baseScale, baseScale, 1);
	}

	public void UpdateBar(int value, int max, bool animated = true)
	{
		float fill = Mathf.Clamp01((float)value / max);
		var size = new Vector2(fill * rectTransform.rect.width, rectTransform.rect.height);

		if (animated)
		{
			// The foreground moves to the new fill over 0.2 s, while the midground starts 0.4 s
			// later, so a strip trails behind showing the health just lost.
			foregroundBar.rectTransform.DOSizeDelta(size, 0.2f, false);
			midgroundBar.rectTransform.DOSizeDelta(size, 0.2f, false).SetDelay(.4f);
		}
		else
		{
			foregroundBar.rectTransform.sizeDelta = size;
			midgroundBar.rectTransform.sizeDelta = size;
		}
	}

	public void ShowIcon(bool show)
	{
		icon.gameObject.SetActive(show);

		if (show)
		{
			// The scale is reset before the old tween is killed, so a restarted pulse grows from
			// the cached size instead of from wherever the last loop stopped.
			iconRectTransform.localScale = cachedIconScale;

			iconRectTransform.DOKill();
			iconRectTransform
				.DOBlendableScaleBy(
					new Vector3(0.2f, 0.2f, 0.0f), 
					0.25f)
				.SetLoops(-1, LoopType.Yoyo);
		}
	}
}
