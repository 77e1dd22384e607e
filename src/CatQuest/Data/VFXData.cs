using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// A visual effect spawned through the object pool: the prefab carries a VFX component.
    /// </summary>
    public class VFXData : ScriptableObject
    {
        public GameObject prefab;
        public bool sort;
        public bool randomizeRotationZ;
    }
}
