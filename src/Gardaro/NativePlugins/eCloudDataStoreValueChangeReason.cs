using UnityEngine;

namespace Gardaro.NativePlugins
{	
	/// <summary>
	/// Why cloud key-value data changed; the order of members gives their implicit values, so new
	/// reasons go at the end.
	/// </summary>
	public enum eCloudDataStoreValueChangeReason
	{
		/// <summary>
		/// The key-value pairs in this notification correspond to values that were modified by other devices and pushed to iCloud.
		/// </summary>
		SERVER,
		/// <summary>
		/// The key-value pairs in this notification correspond to values previously pushed to iCloud when property key-value synchronization was first enabled.
		/// </summary>
		INITIAL_SYNC,
		/// <summary>
		/// The amount of key-value pairs pushed to iCloud exceeded Apple’s limits. The changed keys array will contain the names of the key-value pairs that exceeded Apple’s limits. Changes to these key-value pairs have not been sent to iCloud.
		/// </summary>
		QUOTA_VIOLATION,
		/// <summary>
		/// User account changed
		/// </summary>
		STORE_ACCOUNT
	}
}
