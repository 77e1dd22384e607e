using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of an experience orb.
    /// </summary>
    public class SkinData_CollectibleExp : SkinData
    {
        public Sprite exp;
        public Sprite exp_sparkle;
        public Sprite shadow;
    }
}
