/*
 * Provides service components hung on one persistent GameObject. Registry finds the GameObject
 * named NativePluginsRegistry, or creates one carrying this component, then keeps it across scene
 * loads and caches it. CloudServices adds its component there on first access and returns the
 * cached one afterwards. GameServices and NetworkConnectivity return their static fields as they
 * stand.
 */
using Gardaro.NativePlugins;
using Gardaro.NativePlugins.RateUs;
using UnityEngine;

public class NativePluginsRegistry : MonoBehaviour
{
    private static readonly string kNativePluginsRegistryGameObjectName = "NativePluginsRegistry";

    private static NativePluginsRegistry _registry;
    private static NativePluginsRegistry Registry
    {
        get
        {
            if (_registry == null)
            {
                GameObject registryGameObject = GameObject.Find(kNativePluginsRegistryGameObjectName);

                if (registryGameObject == null)
                {
                    registryGameObject = new GameObject(kNativePluginsRegistryGameObjectName,
                            typeof(NativePluginsRegistry));
                }

                // DontDestroyOnLoad keeps the registry, and every component added to it, alive
                // across scene changes.
                DontDestroyOnLoad(registryGameObject);

                _registry = registryGameObject.GetComponent<NativePluginsRegistry>();
                _registry.Initialize();
            }

            return _registry;
        }
    }

    private void Initialize()
    {
    }

    // Cloud Services

    private static CloudServices cloudServices;

    public static CloudServices CloudServices
    {
        get
        {
            if (cloudServices == null)
            {
                // Goes through Registry, so the first access also creates the host GameObject if
                // none exists.
                cloudServices = Registry.AddComponent<CloudServices>();
            }

            return cloudServices;
        }
    }

    // Game Services

    private static GameServices gameServices;

    public static GameServices GameServices
    {
        get
        {
            return gameServices;
        }
    }

    // Network Connectivity

    private static NetworkConnectivity networkConnectivity;

    public static NetworkConnectivity NetworkConnectivity
    {
        get
        {
            return networkConnectivity;
        }
    }

    private T AddComponent<T>() where T : MonoBehaviour
    {
        return gameObject.AddComponent<T>();
    }
}
