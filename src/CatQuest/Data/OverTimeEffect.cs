using System;

namespace CatQuest.Data
{
    /// <summary>
    /// A spell effect lasting duration seconds and applied tick times over it, tinting its target
    /// while it lasts.
    /// </summary>
    [Serializable]
    public class OverTimeEffect
    {
        public InstantEffect effect;
        public float duration;
        public int tick;
        public ColorData tint;
    }
}
