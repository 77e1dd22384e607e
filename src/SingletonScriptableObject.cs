/*
 * Lazily loads and caches the T asset named after its type from a Resources folder; a failed load
 * retries on next access.
 */
using UnityEngine;

public abstract class SingletonScriptableObject<T> : ScriptableObject where T : ScriptableObject
{
	private static T _instance = null;
	public static T Instance {
		get {
			if (_instance==null) {
				_instance = Resources.Load<T>(typeof(T).Name);
			}
			return _instance;
		}
	}

	protected SingletonScriptableObject () { }
}
