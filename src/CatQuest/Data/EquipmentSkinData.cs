using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites an equipped item lays over a humanoid, and the parts of the humanoid it hides.
    /// </summary>
    public class EquipmentSkinData : SkinData
    {
        public Sprite headgearFront;
        public Sprite headgearBack;
        public Sprite bodyFront;
        public Sprite bodyBack;
        public Sprite upperArmFront;
        public Sprite upperArmBack;
        public Sprite lowerArmFront;
        public Sprite lowerArmBack;
        public Sprite weapon;
        public bool hideEars;
        public bool hideHair;
        public bool hideLegs;
    }
}
