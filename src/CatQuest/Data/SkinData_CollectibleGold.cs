using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of a gold coin.
    /// </summary>
    public class SkinData_CollectibleGold : SkinData
    {
        public Sprite gold;
        public Sprite gold_sparkle;
        public Sprite shadow;
    }
}
