/*
 * Holds a flying monster's sprite assets: body front and back, and left and right wings with four
 * sprites in each front and back series. It also holds shadow and wave sprites.
 */
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of flying monsters.
    /// </summary>
    public class UnitSkinData_Flying : UnitSkinData
    {
        public Sprite bodyFront;
        public Sprite bodyBack;
        /// <summary>
        /// The unnumbered name is the first of each series of four.
        /// </summary>
        public Sprite leftWingFront;
        public Sprite leftWingFront2;
        public Sprite leftWingFront3;
        public Sprite leftWingFront4;
        public Sprite leftWingBack;
        public Sprite leftWingBack2;
        public Sprite leftWingBack3;
        public Sprite leftWingBack4;
        public Sprite rightWingFront;
        public Sprite rightWingFront2;
        public Sprite rightWingFront3;
        public Sprite rightWingFront4;
        public Sprite rightWingBack;
        public Sprite rightWingBack2;
        public Sprite rightWingBack3;
        public Sprite rightWingBack4;
        public Sprite shadow;
        public Sprite wave;
    }
}
