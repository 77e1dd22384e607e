/*
 * Manages a stack of tint colors for a group of sprite renderers. The last tint in the list is
 * what the renderers show at rest. Flash and Pulse play tweens on top of that resting tint.
 * ApplyTint and RemoveTint change the stack and then move the renderers to the new top, either at
 * once or with a tween. Start seeds black as the base tint. Every method indexes the last tint, so
 * the list must not be empty when they run.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SpriteRendererTinter : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer[] renderers;

	//Keep a list of tints to apply to the sprite.
	//Tints can then be applied on top of each other, allowing for 
	//changes in tint priority.
	List<Color> tints = new List<Color>(4);

	void Start()
	{
		ApplyTint(Color.black, 0, Ease.Linear);
	}

	public void Flash(Color tint, float duration = 0.15f)
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			var sr = renderers[i];
			// Kills any running tween first, then starts from the resting tint, so repeated
			// flashes don't stack or drift.
			sr.DOKill(false);
			sr.color = tints[tints.Count - 1];
			// A yoyo with 2 loops goes to the flash color and back. The completion handler then
			// snaps to whatever tint is on top by that time.
			sr.DOColor(tint, duration).SetLoops(2, LoopType.Yoyo)
								.OnComplete(() =>
								{
									sr.color = tints[tints.Count - 1];
								});
		}
	}


	public void Pulse(Color tint, float duration = 2)
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			var sr = renderers[i];
			sr.color = tints[tints.Count - 1];
			sr.DOKill(false);
			// A loop count of -1 repeats forever. It only ends through StopPulse, another tint
			// call, or a DOKill.
			sr.DOBlendableColor(tint, duration)
			.SetLoops(-1, LoopType.Yoyo)
			.SetEase(Ease.InExpo);
		}
	}

	public void StopPulse()
	{
		for (int i = 0; i < renderers.Length; i++)
		{
			var sr = renderers[i];
			sr.DOKill(false);
			sr.color = tints[tints.Count - 1];
		}
	}

	/// <summary>
	/// Re-applying a tint moves it to the top instead of duplicating it. For example, with [black,
	/// red], ApplyTint(black) gives [red, black] and the renderers show black.
	/// </summary>
	public void ApplyTint(Color tint, float duration = 0, Ease ease = Ease.Linear)
	{
		//Remove old instances of this tint
		int oldTintIndex = tints.IndexOf(tint);
		if (oldTintIndex >= 0)
		{
			tints.RemoveAt(oldTintIndex);
		}

		tints.Add(tint);

		for (int i = 0; i < renderers.Length; i++)
		{
			var sr = renderers[i];
			sr.DOKill(false);

			if (duration > 0)
			{
				// Blends toward the new tint. On completion it snaps to the current top, which may
				// have changed during the tween.
				sr.DOBlendableColor(tint, duration).SetEase(ease)
					.OnComplete(() =>
					{
						sr.color = tints[tints.Count - 1];
					});
			}
			else
			{
				sr.color = tints[tints.Count - 1];
			}
		}
	}

	public void RemoveTint(Color tint, float duration = 0, Ease ease = Ease.Linear)
	{
		// The last tint in the list is never removed, so the stack keeps one resting color. For
		// example, with [black, red], RemoveTint(red) gives [black], and the renderers return to
		// black.
		if (tints.Count > 1)
		{
			int oldTintsIndex = tints.IndexOf(tint);
			if (oldTintsIndex >= 0)
			{
				tints.RemoveAt(oldTintsIndex);
			}
		}

		for (int i = 0; i < renderers.Length; i++)
		{
			var sr = renderers[i];
			sr.DOKill(false);

			if (duration > 0)
			{
				var newTint = tints[tints.Count - 1];
				sr.DOBlendableColor(newTint, duration).SetEase(ease)
				.OnComplete(() =>
				{
					sr.color = tints[tints.Count - 1];
				});
			}
			else
			{
				sr.color = tints[tints.Count - 1];
			}
		}
	}

	/// <summary>
	/// Drops every stacked tint and leaves only black, applied at once.
	/// </summary>
	public void Reset()
	{
		tints.Clear();
		ApplyTint(Color.black, 0, Ease.Linear);
	}
}
