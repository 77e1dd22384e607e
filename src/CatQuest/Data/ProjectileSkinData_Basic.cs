using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of a projectile per environment, the player's trail colours, and its attack and hit effects.
    /// </summary>
    public class ProjectileSkinData_Basic : SkinData
    {
        public Sprite projectile;
        public Sprite shadow;
        public Sprite desertProjectile;
        public Sprite desertShadow;
        public Sprite dungeonProjectile;
        public Sprite dungeonShadow;
        public Color playerTrailColor = Color.white;
        public Color playerTrailEndColor = Color.white;
        public VFXData vfxOnAttack;
        public VFXData vfxOnHit;
        public SoundData sfxOnAttack;
    }
}
