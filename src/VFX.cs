/*
 * Pooled effect view. It can be bound to a game entity so that the end of its active animator
 * state sends it back to the pool. Creation caches the state behaviour and turns listed objects to
 * match the camera's rotation. Getting an instance re-enables the animator and refreshes its skin.
 * Initialize must come after the get, because the get resets the bound flag. Returning an instance
 * unhooks it. If it was bound, the return also detaches it from the entity and marks that entity
 * destroyed.
 */
using CQ2;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.Rendering;

public class VFX : PoolableMonoBehaviour
{
	public Animator animator;
	public SortingGroup sortingGroup;
	public GameObject[] rotateToCamera;

    GameEntity entity;

	[SerializeField]
    public SpellAnimationEventHandler animationEventHandler;
	[SerializeField]
	public System.Collections.Generic.List<SpellAreaTrigger> spellAreaTriggerList;
	[SerializeField]
	public Collider2D spellCollider;
	[HideInInspector]
	public VFXActiveAnimatorStateBehaviour stateBehaviour;

	public SkinnedVFX skinnedVFX;

	/// <summary>
	/// True only between Initialize and the next return, so unbound instances skip entity cleanup.
	/// </summary>
	bool usedByVFXSystem = false;

	public void Initialize(GameEntity e)
	{
		entity = e;
		e.vFX.view = this;

		usedByVFXSystem = true;
		// When the active state exits, Destroy runs, which ties the effect's lifetime to its
		// animation.
		stateBehaviour.StateExit.AddListener(Destroy);
	}

	protected internal override void OnCreateInstance()
	{ 
		animator.enabled = false;
		// Cached once per instance. Initialize depends on it, so OnCreateInstance must run first.
		stateBehaviour = animator.GetBehaviour<VFXActiveAnimatorStateBehaviour>();

		for (int i = 0; i < rotateToCamera.Length; i++)
		{
			// Set once at creation, so these objects keep the camera rotation from that moment
			// even if the camera later turns.
			rotateToCamera[i].transform.eulerAngles = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.transform.localEulerAngles;
		}
	}

	protected internal override void OnGetInstance()
	{
		animator.enabled = true;
		usedByVFXSystem = false;
		if(skinnedVFX != null)
		{
			skinnedVFX.UpdateSkin();
		}
	}

	protected internal override void OnReturnInstance()
	{
		animator.enabled = false;

		if (usedByVFXSystem)
		{
			stateBehaviour.StateExit.RemoveListener(Destroy);
			entity.vFX.view = null;
			entity.isDestroyed = true;
		}
		usedByVFXSystem = false;
	}
}
