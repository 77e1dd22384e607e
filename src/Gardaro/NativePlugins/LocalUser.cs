using UnityEngine;


namespace Gardaro.NativePlugins {
	/// <summary>
	/// Local user.
	/// </summary>
	public class LocalUser {
		public delegate void AuthenticationCompletion(
			bool success,
			string errorMessage
		);

		/// <summary>
		/// Both flags default to false, so a fresh instance reports an unauthenticated user who is
		/// not underage.
		/// </summary>
		public bool authenticated = false;
		public bool underage = false;

		/// <summary>
		/// Autheticate the local user.
		/// </summary>
		/// <param name="callback">Callback when the authentication is ready.
		/// success is true when the user has authenticated correctly; otherwise, false.
		/// errorMessage contains the error message when success is false.
		/// </param>
		public void Authenticate(AuthenticationCompletion callback) {
		}
	}
}
