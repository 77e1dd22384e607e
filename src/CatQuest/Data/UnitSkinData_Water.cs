/*
 * Holds a water monster's sprites: body top and bottom halves in front and back forms, plus two
 * ripples.
 */
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of water monsters.
    /// </summary>
    public class UnitSkinData_Water : UnitSkinData
    {
        public Sprite bodyFrontTop;
        public Sprite bodyFrontBottom;
        public Sprite bodyBackTop;
        public Sprite bodyBackBottom;
        public Sprite ripple1;
        public Sprite ripple2;
    }
}
