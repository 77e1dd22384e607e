/*
 * Holds a basic monster's sprite assets: body and tail in front and back forms, plus shockwave and
 * shadow sprites.
 */
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of basic monsters.
    /// </summary>
    public class UnitSkinData_Basic : UnitSkinData
    {
        public Sprite bodyFront;
        public Sprite bodyBack;
        public Sprite tailFront;
        public Sprite tailBack;
        public Sprite shockwave;
        public Sprite shadow;
    }
}
