using UnityEngine;
using Gardaro.Core;

/// <summary>
/// Pooled instances of prefabs, by prefab or by component type.
/// </summary>
public interface IGameObjectPoolService
{
    void Initialize();
    void InitializePools();
    PoolableMonoBehaviour GetInstance(GameObject prefab);
    T GetInstance<T>(GameObject prefab) where T : PoolableMonoBehaviour;
    T GetInstance<T>() where T : PoolableMonoBehaviour;
    void Reset(GameObject prefab);
    void Reset();
}
