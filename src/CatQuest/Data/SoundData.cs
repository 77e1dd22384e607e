using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// A sound the audio system plays: the clip with its own volume and pitch. Positional sounds
    /// are attenuated by distance to the listener.
    /// </summary>
    public class SoundData : ScriptableObject
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPositional;

        /// <summary>
        /// Starts the clip on the given source at this sound's volume and pitch; the caller then
        /// scales the volume by its group setting.
        /// </summary>
        public void Play(AudioSource source)
        {
            source.clip = clip;
            source.volume = volume;
            source.pitch = pitch;
            source.Play();
        }
    }
}
