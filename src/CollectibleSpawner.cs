/*
 * Places one pooled collectible of the chosen type and amount at its own position, ready for
 * pickup at once, and remembers once it is collected so later Spawn and Despawn calls leave it
 * alone. Spawn and Despawn pair up, and OnCollect unsubscribes and sets the flag.
 */
using Gardaro.Core;
using System;
using UnityEngine;

[ExecuteInEditMode]
public class CollectibleSpawner : MonoBehaviour
{
    public Collectible.CollectibleType type;
    public int amount;
    Collectible collectible;
    bool collected;

    Action _collectDelegate;
    /// <summary>
    /// Caches one delegate so the instance added in Spawn is the one removed in Despawn or
    /// OnCollect.
    /// </summary>
    Action CollectDelegate
    {
        get
        {
            if(_collectDelegate == null) {
                _collectDelegate = OnCollect;
            }
            return _collectDelegate;
        }
    }

    public void Spawn()
    {
        GameObject prefab = this.type == Collectible.CollectibleType.GOLD ? Contexts.sharedInstance.config.gameConfig.value.prefabs.gold : Contexts.sharedInstance.config.gameConfig.value.prefabs.exp;
        if(!collected) {
            collectible = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<Collectible>(prefab);
            collectible.transform.position = transform.position;
            collectible.UpdateSkin(collectible.transform.position);
            collectible.amount = this.amount;
            collectible.UpdateSorting();
            // Enables the collider straight away.
            collectible.EndOfMovementCallBack();
            collectible.OnCollect.AddListener(CollectDelegate);
        }
    }

    public void Despawn()
    {
        // Once collected, the orb is left as it is; only an uncollected one goes back.
        if(!collected && collectible != null) {
            collectible.OnCollect.RemoveListener(CollectDelegate);
            collectible.Destroy();
            collectible = null;
        }
    }

    void OnCollect()
    {
        collectible.OnCollect.RemoveListener(CollectDelegate);
        // Stays true for this spawner's lifetime, so Spawn never recreates a collected orb.
        collected = true;
    }
}
