using System;
using System.Collections.Generic;
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Stat and behaviour sheet of a unit (hero or monster): base stats and resistances at level
    /// 1, element, flags and constraints, AI radii and timings, hit/click boxes, drops, sounds,
    /// view prefab, animator and skin, projectile settings and the spells it casts. Growth per
    /// level comes from the game config (see ScriptingUtils), or its override multipliers when
    /// overrideGrowthMultipliers is set.
    /// </summary>
    public class UnitData : ScriptableObject
    {
        /// <summary>
        /// A spell a monster casts at its target every interval seconds.
        /// </summary>
        [Serializable]
        public class CastSpell
        {
            public SpellData spell;
            public int level = 1;
            public float interval;
        }

        public GameObject prefab;
        public UnitSkinData skin;
        public bool overrideAnimator;
        public RuntimeAnimatorController animatorOverrideController;
        public float scale = 1f;
        public Vector2 size = Vector2.one;
        public float hitboxSize;
        public float moverSize;
        public float clickboxRadius;
        public float clickboxOffset;

        public int health;
        public int attack;
        public int magic;
        public int defence;
        public int mana;
        public float moveSpeed;
        public ElementalType elementalType;
        public int physicalResistance;
        public int arcaneElementResistance;
        public int fireElementResistance;
        public int iceElementResistance;
        public int lightningElementResistance;
        public int royalResistance;
        public bool overrideGrowthMultipliers;

        public bool isRanged;
        public bool isGiant;
        public bool isBoss;
        public UnitConstraints unitConstraints;
        public float attackRange;
        public float attackInterval;
        public float rollDistance;
        public float rollInterval;
        public float sensorRadius;
        public float aggroRadius;
        public float fleeRadius;
        public List<CastSpell> castSpells = new List<CastSpell>();

        public float projectileDamageMultiplier = 1f;
        public float projectileSpeedMultiplier = 1f;
        public ProjectileFiringPattern projectileFiringPattern;

        public int baseGoldDrop;
        public int baseExpDrop;
        public int numberGoldOrbsDropped;
        public int numberExpOrbsDropped;

        public SoundData onAttackHitSFX;
        public SoundData onGetHitSFX;
        public SoundData onGetKilledSFX;
    }
}
