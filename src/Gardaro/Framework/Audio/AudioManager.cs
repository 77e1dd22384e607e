/*
 * Declares AudioManager with a private stack field of AudioClip and a parameterless constructor.
 */
using System.Collections.Generic;

namespace Gardaro.Framework.Audio {
  public sealed class AudioManager {
    private Stack<AudioClip>          _stack;

    public AudioManager() {}
  }
}
