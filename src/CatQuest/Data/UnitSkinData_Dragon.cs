/*
 * Holds a dragon boss's sprite assets, one field per body part, split into a front set and a back
 * set of limbs and wings. Almost every part comes as a pair: a plain field and a twin whose name
 * ends in Back. The class only stores references and adds nothing to UnitSkinData.
 */
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of dragon bosses.
    /// </summary>
    public class UnitSkinData_Dragon : UnitSkinData
    {
        public Sprite body;
        public Sprite bodyBack;
        public Sprite head;
        public Sprite headBack;
        /// <summary>
        /// The front limb set here is mirrored by the back limb set below. Each set has upper and
        /// lower arm and leg sprites.
        /// </summary>
        public Sprite frontUpperArm;
        public Sprite frontUpperArmBack;
        public Sprite frontLowerArm;
        public Sprite frontLowerArmBack;
        public Sprite frontUpperLeg;
        public Sprite frontUpperLegBack;
        public Sprite frontLowerLeg;
        public Sprite frontLowerLegBack;
        /// <summary>
        /// Wings run from the unnumbered sprite up to 5 on each side, and each one has its Back
        /// twin.
        /// </summary>
        public Sprite frontWing;
        public Sprite frontWingBack;
        public Sprite frontWing2;
        public Sprite frontWing2Back;
        public Sprite frontWing3;
        public Sprite frontWing3Back;
        public Sprite frontWing4;
        public Sprite frontWing4Back;
        public Sprite frontWing5;
        public Sprite frontWing5Back;
        public Sprite backUpperArm;
        public Sprite backUpperArmBack;
        public Sprite backLowerArm;
        public Sprite backLowerArmBack;
        public Sprite backUpperLeg;
        public Sprite backUpperLegBack;
        public Sprite backLowerLeg;
        public Sprite backLowerLegBack;
        public Sprite backWing;
        public Sprite backWingBack;
        public Sprite backWing2;
        public Sprite backWing2Back;
        public Sprite backWing3;
        public Sprite backWing3Back;
        public Sprite backWing4;
        public Sprite backWing4Back;
        public Sprite backWing5;
        public Sprite backWing5Back;
        /// <summary>
        /// The two weapon sprites have Back twins named weaponBack and weaponBack2, not
        /// weapon2Back.
        /// </summary>
        public Sprite weapon;
        public Sprite weapon2;
        public Sprite weaponBack;
        public Sprite weaponBack2;
        public Sprite vfxSlash1;
        public Sprite vfxSlash2;
        public Sprite vfxSlash3;
        public Sprite vfxSlash4;
        public Sprite shadow;
    }
}
