/*
 * Holds a shooter monster's sprite assets: four numbered glows plus glow4b, an outer glow and a
 * shadow.
 */
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of shooter monsters.
    /// </summary>
    public class UnitSkinData_Shooter : UnitSkinData
    {
        public Sprite glow1;
        public Sprite glow2;
        public Sprite glow3;
        public Sprite glow4;
        public Sprite glow4b;
        public Sprite outerGlow;
        public Sprite shadow;
    }
}
