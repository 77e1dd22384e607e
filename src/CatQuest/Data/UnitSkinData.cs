using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Base of the sprite sets of units, one kind per unit model.
    /// </summary>
    public abstract class UnitSkinData : SkinData
    {
    }
}
