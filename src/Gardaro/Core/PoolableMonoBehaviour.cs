using UnityEngine;
using UnityEngine.UI;


namespace Gardaro.Core {
  /// <summary>
  /// Base for objects owned by a UnityGameObjectPool; isPooled true means idle and available.
  /// </summary>
  public class PoolableMonoBehaviour : MonoBehaviour {

    internal UnityGameObjectPool pool;

    internal bool isPooled;

    /// <summary>
    /// Hands the object back to its pool instead of destroying it. This needs an instance created
    /// by a pool.
    /// </summary>
    public void Destroy()
    {
      this.pool.ReturnInstance(this);
    }

    /// <summary>
    /// Called once immediately after instantiation
    /// 
    /// Recommended to implement the content of whatever 'Start' method you currently have in this
    /// method, instead of in 'Start'
    /// </summary>
    protected internal virtual void OnCreateInstance()
    {
    }

    /// <summary>
    /// Called each time we pull an instance from the pool
    /// </summary>
    protected internal virtual void OnGetInstance()
    {
    }

    /// <summary>
    /// Called each time we return an instance to the pool
    /// </summary>
    protected internal virtual void OnReturnInstance()
    {
    }
  }
}
