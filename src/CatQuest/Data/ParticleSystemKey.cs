using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Names one ambient particle system; compared by reference.
    /// </summary>
    public class ParticleSystemKey : ScriptableObject
    {
    }
}
