/*
 * Registers object pools that are looked up by prefab and, if chosen, by component type.
 * Initialize builds one pool per serialized entry; Dictionary.Add throws if a prefab or type
 * appears twice, including when Initialize is called again. InitializePools then fills the pools
 * only once. Lookups for a prefab or type that is not registered throw UnityException.
 */
using UnityEngine;
using Gardaro.Core;
using System.Collections.Generic;
using System;

public class UnityGameObjectPoolService: MonoBehaviour, IGameObjectPoolService
{
    [Serializable]
    public class PoolData
    {
        public bool indexByType;
        public GameObject prefab;
        public int initialSize = 8;
    }

    public List<PoolData> poolDatas;

    private Dictionary<GameObject, UnityGameObjectPool> pools = new Dictionary<GameObject, UnityGameObjectPool>();
    private Dictionary<Type, UnityGameObjectPool> typeIndexedPools = new Dictionary<Type, UnityGameObjectPool>();

    public void Initialize()
    {
        foreach (PoolData poolData in poolDatas)
        {
            // The prefab is expected to carry a PoolableMonoBehaviour, which becomes the pool's
            // template.
            var basePrefab = poolData.prefab.GetComponent<PoolableMonoBehaviour>();
            var pool = new UnityGameObjectPool(poolData.initialSize, basePrefab);
            pools.Add(poolData.prefab, pool);
            if (poolData.indexByType)
            {
                // The key is the component's exact runtime type, and the same pool object is
                // stored in both dictionaries.
                typeIndexedPools.Add(basePrefab.GetType(), pool);
            }
        }
    }

    private bool ArePoolsInitialized;

    public void InitializePools()
    {
        // Guard flag: after the first call, later calls return without doing anything.
        if (ArePoolsInitialized)
        {
            return;
        }

        foreach (var item in pools)
        {
            var pool = item.Value;
            pool.Initialize();
        }

        foreach (var item in typeIndexedPools)
        {
            var pool = item.Value;
            pool.Initialize();
        }

        ArePoolsInitialized = true;
    }

    public PoolableMonoBehaviour GetInstance(GameObject prefab)
    {
        UnityGameObjectPool pool;
        if (pools.TryGetValue(prefab, out pool))
        {
            return pool.GetInstance();
        }

        throw new UnityException($"Prefab {prefab.name} is not available in the pool.");
    }

    public T GetInstance<T>(GameObject prefab) where T : PoolableMonoBehaviour
    {
        // Returns null if the pooled component is not a T.
        return GetInstance(prefab) as T;
    }

    public T GetInstance<T>() where T : PoolableMonoBehaviour
    {
        UnityGameObjectPool pool;
        // Matches on exact type, so asking for a base class finds no pool that was registered
        // under a derived type.
        if (typeIndexedPools.TryGetValue(typeof(T), out pool))
        {
            return pool.GetInstance() as T;
        }

        throw new UnityException($"Type {typeof(T)} is not indexed in the pool.");
    }

    public void Reset(GameObject prefab)
    {
        UnityGameObjectPool pool;
        // An unregistered prefab is ignored without an error.
        if (pools.TryGetValue(prefab, out pool))
        {
            pool.Reset();
        }
    }

    public void Reset()
    {
        // Iterates only the prefab dictionary; type-indexed pools are the same objects, so they
        // are reset too.
        foreach (var item in pools)
        {
            item.Value.Reset();
        }
    }

    public void LogStats()
    {
        string stats = "";
        // Writes one line per prefab with its pool size, all in a single log entry.
        foreach (var item in pools)
        {
            stats += $"Name={item.Key.name} Size={item.Value.GetPoolSize()}\n";
        }
        Debug.Log(stats);
    }
}
