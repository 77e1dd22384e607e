/*
 * Holds a humanoid's sprite assets, grouped as head parts, hair, headgear, body, arms, legs and
 * weapons. Most of these have front and back forms.
 */
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of a humanoid (heroes and villagers), before equipment is laid over them.
    /// </summary>
    public class UnitSkinData_Humanoid : UnitSkinData
    {
        public Sprite headFront;
        public Sprite headBack;
        /// <summary>
        /// Open and closed eyes are separate sprites, not one sprite with two states.
        /// </summary>
        public Sprite eyes;
        public Sprite eyesClosed;
        public Sprite mouth;
        public Sprite earLeftFront;
        public Sprite earLeftBack;
        public Sprite earRightFront;
        public Sprite earRightBack;
        /// <summary>
        /// Hair, and the legs further down, each come as four numbered sprites.
        /// </summary>
        public Sprite hair1;
        public Sprite hair2;
        public Sprite hair3;
        public Sprite hair4;
        public Sprite headgearFront;
        public Sprite headgearBack;
        public Sprite bodyFront;
        public Sprite bodyBack;
        public Sprite upperArmFront;
        public Sprite upperArmBack;
        public Sprite lowerArmFront;
        public Sprite lowerArmBack;
        public Sprite legs1;
        public Sprite legs2;
        public Sprite legs3;
        public Sprite legs4;
        /// <summary>
        /// Weapons come in plain and Long forms, each with a separate hand sprite. weaponHandLong
        /// has no Back twin.
        /// </summary>
        public Sprite weapon;
        public Sprite weaponBack;
        public Sprite weaponLong;
        public Sprite weaponBackLong;
        public Sprite weaponHand;
        public Sprite weaponHandBack;
        public Sprite weaponHandLong;
        public Sprite shadow;
    }
}
