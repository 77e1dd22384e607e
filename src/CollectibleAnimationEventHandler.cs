/*
 * Animation-event hook that hands collection off to a linked collectible.
 */
using UnityEngine;

public class CollectibleAnimationEventHandler : MonoBehaviour
{
	public Collectible collectible;
	
	public void OnCollect()
	{
		collectible.ExecuteCollection();
	}

	public void EnableCollection()
	{
	}
}
