/*
 * Marks every audio entity that has a Chroma animation name as destroyed on each Execute call,
 * whether Chroma is enabled or not. The group stays live as entities change.
 */
using Entitas;
using UnityEngine;
using Sigtrap.Relays;

public class PlayChromaAnimationSystem : IExecuteSystem
{
    IGroup<AudioEntity> entities;

    public PlayChromaAnimationSystem(Contexts contexts)
    {
        entities = contexts.audio.GetGroup(AudioMatcher.AllOf(AudioMatcher.ChromaAnimationName));
    }

    public void Execute()
    {
        if (!RazerChromaManager.enableRazerChroma)
        {
            foreach (var e in entities)
            {
                e.isDestroyed = true;
            }
            return;
        }

        foreach (var e in entities)
        {
            // Testing only
            e.isDestroyed = true;
        }
    }
}
