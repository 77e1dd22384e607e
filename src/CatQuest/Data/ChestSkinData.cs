using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of a chest.
    /// </summary>
    public class ChestSkinData : SkinData
    {
        public Sprite top;
        public Sprite bottom;
        public Sprite shadow;
    }
}
