using System;

namespace CatQuest.Data
{
    /// <summary>
    /// One immediate spell effect. value grows by valuePerLevel per spell level; spellData is the
    /// spell cast by a SpellCast effect. statusFlag and unitFlag are set while an over-time effect
    /// holding this effect lasts.
    /// </summary>
    [Serializable]
    public class InstantEffect
    {
        public SpellEffectType effectType;
        public StatModType modType;
        public int value;
        public int valuePerLevel;
        public int lifeStealPrecentage;
        public SpellData spellData;
        public SpellFlags statusFlag;
        public UnitFlags unitFlag;
    }
}
