using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Ambient particle systems to play; clear stops the playing ones first.
    /// </summary>
    public class ParticleSystemPreset : ScriptableObject
    {
        public ParticleSystemKey[] keys;
        public bool prewarm;
        public bool clear;
    }
}
