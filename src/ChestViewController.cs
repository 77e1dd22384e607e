/*
 * Drives a pooled chest's view: its skin, its open, close and unlock animations, and its draw
 * order. The caller passes callbacks when starting an open animation. Animation events in the
 * clips then fire each callback once, at the matching moment, and clear it. The animator is off
 * while the chest sits in the pool. Taking the chest out turns the animator on and restarts the
 * idle clip.
 */
using CatQuest.Data;
using DG.Tweening;
using Gardaro.Core;
using System;
using UnityEngine;
using UnityEngine.Rendering;
using CatQuest;

public class ChestViewController : PoolableMonoBehaviour
{
	/// <summary>
	/// State hashes are computed once per instance, so the Play calls avoid string lookups.
	/// </summary>
	int chestIdleHash = Animator.StringToHash("chest_idle");
	int chestOpenHash = Animator.StringToHash("chest_open");
	int chestOpenEpicHash = Animator.StringToHash("chest_open_epic");
    int chestCloseHash = Animator.StringToHash("chest_close");

    public Vector3 position
    {
        get { return transform.position; }
        // Setting the position also derives the sorting order from y, so chests lower or higher on
        // screen layer correctly against other sprites.
        set {
            transform.position = value;
            sortingGroup.sortingOrder = Formula.GetSortingOrder(value.y);
        }
    }

	[SerializeField]
	SkinnedChest skin;

	[SerializeField]
	Animator animator;

	[SerializeField]
	SortingGroup sortingGroup;

	[SerializeField]
	SpriteRendererTinter tinter;

	[SerializeField]
	Color unlockTintColor;
	[SerializeField]
	float unlockTintFlashDuration;

	Action onChestOpened;
	Action onChestOpenAnimEnd;
	Action onChestCloseAnimEnd;
	Action onShowItemReward;

	public void SetChestSkin(ChestSkinData skinData)
	{
		skin.SetSkin(skinData);
	}

	/// <summary>
	/// Stores all four callbacks, replacing any not yet fired, then restarts the open clip from
	/// time 0 on its default layer.
	/// </summary>
	public void PlayChestOpenAnimation(Action onChestOpened, Action onChestOpenAnimEnd,
                                       Action onShowItemReward, Action onChestCloseAnimEnd)
	{
		this.onChestOpened = onChestOpened;
		this.onChestOpenAnimEnd = onChestOpenAnimEnd;
		this.onShowItemReward = onShowItemReward;
		this.onChestCloseAnimEnd = onChestCloseAnimEnd;
		animator.Play(chestOpenHash, -1, 0);
	}

	/// <summary>
	/// Same as the normal open, but plays the epic clip. The same four animation events must exist
	/// in that clip for the callbacks to run.
	/// </summary>
	public void PlayChestOpenEpicAnimation(Action onChestOpened, Action onChestOpenAnimEnd,
								   Action onShowItemReward, Action onChestCloseAnimEnd)
	{
		this.onChestOpened = onChestOpened;
		this.onChestOpenAnimEnd = onChestOpenAnimEnd;
		this.onShowItemReward = onShowItemReward;
		this.onChestCloseAnimEnd = onChestCloseAnimEnd;
		animator.Play(chestOpenEpicHash, -1, 0);
	}

    public void PlayChestCloseAnimation()
    {
        animator.Play(chestCloseHash, -1, 0);
    }

	/// <summary>
	/// Only flashes the tint. The animator state is left as it is.
	/// </summary>
	public void PlayChestUnlockAnimation()
	{
		tinter.Flash(unlockTintColor, unlockTintFlashDuration);
	}

	/// <summary>
	/// Unity animation events can call this private method by name. Clearing the callback after the
	/// call means a repeated event, or a second clip reaching the same point, does nothing until a
	/// new open is started.
	/// </summary>
	void AnimationEvent_OnChestOpened()
	{
		if (onChestOpened != null)
		{
			onChestOpened();
			onChestOpened = null;
		}
	}

	void AnimationEvent_OnChestOpenAnimEnd()
	{
		if (onChestOpenAnimEnd != null)
		{
			onChestOpenAnimEnd();
			onChestOpenAnimEnd = null;
		}
	}

	void AnimationEvent_OnChestCloseAnimEnd()
	{
		if (onChestCloseAnimEnd != null)
		{
			onChestCloseAnimEnd();
			onChestCloseAnimEnd = null;
		}
	}

	void AnimationEvent_OnShowItemReward()
	{
		if (onShowItemReward != null)
		{
			onShowItemReward();
			onShowItemReward = null;
		}
	}

	/// <summary>
	/// The animator is off for instances sitting in the pool, so they play no clips.
	/// </summary>
	protected internal override void OnCreateInstance()
	{
		animator.enabled = false;
	}

	protected internal override void OnGetInstance()
	{
		animator.enabled = true;
		// Restarts the idle clip from the beginning, so a reused chest doesn't resume an open or
		// close state from its last use.
		animator.Play(chestIdleHash, -1, 0);
	}

	protected internal override void OnReturnInstance()
	{
		animator.enabled = false;
	}
}
