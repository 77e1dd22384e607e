using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Base of the sprite sets that skinned views swap in.
    /// </summary>
    public abstract class SkinData : ScriptableObject
    {
    }
}
