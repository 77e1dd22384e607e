/*
 * A subclass of LocalUser that adds nothing and inherits its members unchanged.
 */
using UnityEngine;

namespace Gardaro.NativePlugins {
	public class GameCenterLocalUser : LocalUser {

	}
}
