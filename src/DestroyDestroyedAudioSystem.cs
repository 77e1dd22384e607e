/*
 * Destroys every audio entity flagged Destroyed during cleanup, iterating a buffered copy of the
 * group so that destroying entities doesn't disturb the loop.
 */
using System.Collections.Generic;
using Entitas;
public sealed class DestroyDestroyedAudioSystem : Entitas.ICleanupSystem {
    readonly IGroup<AudioEntity> _group;
    readonly List<AudioEntity> _buffer = new List<AudioEntity>();

    public DestroyDestroyedAudioSystem(Contexts contexts) {
        _group = contexts.audio.GetGroup(AudioMatcher.Destroyed);
    }

    public void Cleanup() {
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
