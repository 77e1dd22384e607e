/*
 * Recycles instances of one prefab instead of destroying them. Initialize pre-creates initialSize
 * instances. GetInstance hands out the first one flagged isPooled, or instantiates and appends a
 * new one when none is free. ReturnInstance flags the instance free again and parks it at
 * rootPosition. The pool never shrinks, each instance keeps a reference to its pool, and the
 * instance hooks run on creation, checkout and return.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace Gardaro.Core {
  public class UnityGameObjectPool {
    private int                                 initialSize;
    private bool                                willGrow;
    private PoolableMonoBehaviour               prefab;
    private List<PoolableMonoBehaviour>         pool;

    /// <summary>
    /// Far-off position where idle instances are parked.
    /// </summary>
    static private Vector3                      rootPosition = new Vector3(-10000f, -10000f, 0);

    public UnityGameObjectPool(int initialSize, PoolableMonoBehaviour prefab) {
      this.initialSize = initialSize;
      this.prefab = prefab;

      // Sets capacity only; the list stays empty until Initialize or GetInstance adds instances.
      pool = new List<PoolableMonoBehaviour>(initialSize);
    }

    public void Initialize() {
      for(int i = 0; i < initialSize; ++i) {
        pool.Add(CreateInstance());
      }
    }

    public PoolableMonoBehaviour GetInstance() {
      PoolableMonoBehaviour instance = null;

      // Linear scan that picks the first free instance in list order.
      for(int i = 0; i < pool.Count; i++) {
        if(pool[i].isPooled) {
          instance = pool[i];
          break;
        }
      }

      if(instance == null){
        instance = CreateInstance();
        Debug.Log("New " + this.prefab.name + " is being created. Pool Size is now " + pool.Count);
        pool.Add(instance);
      }

      instance.isPooled = false;
      instance.OnGetInstance();
      return instance;
    }

    public void ReturnInstance(PoolableMonoBehaviour poolable) {
      // Returning an already pooled instance does nothing, so OnReturnInstance runs once per
      // checkout.
      if(poolable.isPooled) return;

      poolable.transform.position = rootPosition;
      poolable.isPooled = true;

      poolable.OnReturnInstance();
    }

    /// <summary>
    /// Returns every checked-out instance to the pool.
    /// </summary>
    public void Reset() {
      for(int i = 0; i < pool.Count; ++i) {
        if(pool[i].isPooled == false) {
          ReturnInstance(pool[i]);
        }
      }
    }

    private PoolableMonoBehaviour CreateInstance() {
      PoolableMonoBehaviour instance = MonoBehaviour.Instantiate(this.prefab).GetComponent<PoolableMonoBehaviour>();
      instance.transform.position = rootPosition;
      // Keeps pooled objects alive across scene loads.
      UnityEngine.Object.DontDestroyOnLoad(instance);

      // Set a reference to the pool
      instance.pool = this;

      // Set it as pooled so its available
      instance.isPooled = true;

      // Call the instance creation method
      instance.OnCreateInstance();

      return instance;
    }

    public int GetPoolSize() {
      return pool.Count;
    }
  }
}
