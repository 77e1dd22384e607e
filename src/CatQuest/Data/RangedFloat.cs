using System;

namespace CatQuest.Data
{
    /// <summary>
    /// Min/max float pair.
    /// </summary>
    [Serializable]
    public struct RangedFloat
    {
        public float minValue;
        public float maxValue;
    }
}
