/*
 * Holds a set of keyed particle systems under an object that follows a target each frame, with z
 * flattened to 0. Play stops every system, clears them if asked, and then starts each system whose
 * key is in the preset, prewarming looping ones. Pause and Resume act only on systems that are
 * playing or paused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CatQuest.Data;

public class ParticleSystemService : MonoBehaviour, IParticleSystemService
{
    [Serializable]
    public class KeyValuePair
    {
        public ParticleSystemKey key;
        public ParticleSystem value;
    }

    public Transform transform;
    public Transform followTransform;
    public KeyValuePair[] particleSystemData;

    /// <summary>
    /// Starts with every system stopped and cleared, so nothing shows until Play is called.
    /// </summary>
    private void Start()
    {
        Stop(clear: true);
    }

	private void Update()
	{
        Vector3 pos = followTransform.position;
        // Zeroing z keeps the particles on the z = 0 plane whatever the followed object's depth.
        pos.z = 0;
        transform.position = pos;
	}

    public void Play(ParticleSystemPreset preset)
    {
        StopParticles(preset.clear);
        PlayParticles(preset.keys, preset.prewarm);
    }

    public void Pause()
    {
        foreach (var pair in particleSystemData)
        {
            ParticleSystem ps = pair.value;
            // Only running systems are paused, so Resume's isPaused check restarts just those.
            if (!ps.isPlaying)
            {
                continue;
            }
            ps.Pause();
        }
    }

    public void Resume()
    {
        foreach (var pair in particleSystemData)
        {
            ParticleSystem ps = pair.value;
            if (!ps.isPaused)
            {
                continue;
            }
            ps.Play();
        }
    }

    public void Stop(bool clear)
    {
        StopParticles(clear);
    }

    private void PlayParticles(ParticleSystemKey[] keys, bool prewarm)
    {
        for (var i=0;i<keys.Length;i++)
        {
            var key = keys[i];
            Play(key, prewarm);
        }
    }

    private void StopParticles(bool clear)
    {
        foreach (var pair in particleSystemData)
        {
            ParticleSystem ps = pair.value;
            ps.Stop();
            if (clear)
            {
                ps.Clear();
            }
        }
    }

    /// <summary>
    /// Every entry with a matching key is played, not just the first. An unknown key plays nothing.
    /// </summary>
    private void Play(ParticleSystemKey key, bool prewarm)
    {
        for (int i = 0; i < particleSystemData.Length; i++)
        {
            if (particleSystemData[i].key == key)
            {
                ParticleSystem particleSystem = particleSystemData[i].value;
                if (prewarm)
                {
                    // Looping systems are simulated for 25 to 50 seconds so they look already
                    // running, with a random phase; for example Random.value 0.4 gives 35 seconds.
                    // Play then continues from that state.
                    if (particleSystem.main.loop)
                    {
                        particleSystem.Simulate(25.0f + UnityEngine.Random.value * 25f);
                    }
                }
                particleSystem.Play();
            }
        }
    }
}
