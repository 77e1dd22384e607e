using System.Collections.Generic;
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Definition of one spell: name, icons, cost, cooldown, element, cast rules, its instant and
    /// over-time effects and its visual effect.
    /// </summary>
    public class SpellData : BaseDatabaseEntry
    {
        public string spellName;
        public Sprite icon;
        public Sprite statIcon;
        public ElementalType elementalType;
        public int manaCost;
        public int maxManaIncrease;
        public float cooldown;
        public int baseUpgradeCost;
        public bool isPlayerSpell;
        public bool isFriendly;
        public FriendlyDirectCastType directCastType;
        public bool isActiveAfterDeath;
        public bool toCancelPreviousCast;
        public bool toCancelUponHit;
        public bool toFollowAfterCasted;
        public bool isSpawnPositionRandom;
        public float randomSpawnRange;
        public Color casterTintColor;
        public Color spellDescriptionColor;
        public VFXData vfx;
        public List<InstantEffect> instantEffects = new List<InstantEffect>();
        public List<OverTimeEffect> overtimeEffects = new List<OverTimeEffect>();

        /// <summary>
        /// The effect a spell is described by: its first instant effect, else the effect of its
        /// first over-time effect.
        /// </summary>
        public InstantEffect GetPrimaryEffect()
        {
            if (instantEffects.Count > 0)
                return instantEffects[0];

            if (overtimeEffects.Count > 0)
                return overtimeEffects[0].effect;

            return null;
        }

        public Color GetSpellDescriptionColor()
        {
            return UIUtils.GetColorForSpellDescription(this);
        }

        public Color GetColorForSpellDescription()
        {
            return UIUtils.GetColorForSpellDescription(this);
        }

        public Sprite GetIconForSpellDescription()
        {
            return UIUtils.GetIconForSpellDescription(this);
        }
    }
}
