using UnityEngine;

/// <summary>
/// One instance of T per game: Instance finds the one in the scene, or creates it on a new object
/// kept across scene loads, and calls Initialize on first access.
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    // Kept across scene loads, as a scene holds no copy of it.
                    GameObject singletonObject = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(singletonObject);
                    instance = singletonObject.AddComponent<T>();
                }
                instance.Initialize();
            }
            return instance;
        }
    }

    protected virtual void Initialize()
    {
    }
}
