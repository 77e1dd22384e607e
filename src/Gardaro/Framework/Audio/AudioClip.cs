/*
 * Declares an empty ScriptableObject type named AudioClip, distinct from Unity's own AudioClip.
 */
using UnityEngine;

namespace Gardaro.Framework.Audio {
  public class AudioClip : ScriptableObject {}
}
