/*
 * A singleton asset, created from the Gardaro/NativePlugins/Settings asset menu, that groups
 * network connectivity settings and game-services settings.
 */
using UnityEngine;

namespace Gardaro.NativePlugins {
	/// <summary>
	/// Native plugins settings.
	/// </summary>
	[CreateAssetMenu(menuName = "Gardaro/NativePlugins/Settings", fileName = "Assets/Resources/NewNativePluginsSettings")]
	public class NativePluginsSettings : SingletonScriptableObject<NativePluginsSettings> {
		public NetworkConnectivitySettings NetworkConnectivity;

		public GameServicesSettings GameServices;
	}

	[System.Serializable]
	public class NetworkConnectivitySettings {
		/// <summary>
		/// These defaults set the polled host, the retry count, the gap between polls and the
		/// timeout period.
		/// </summary>
		public string HostAddress = "8.8.8.8";

		public int MaxRetryCount = 2;

		public float TimeGapBetweenPolling = 2;

		public int TimeOutPeriod = 60;
	}
}
