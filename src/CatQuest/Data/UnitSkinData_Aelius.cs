using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Sprites of the Aelius unit.
    /// </summary>
    public class UnitSkinData_Aelius : UnitSkinData
    {
        public Sprite body;
        public Sprite eye;
    }
}
