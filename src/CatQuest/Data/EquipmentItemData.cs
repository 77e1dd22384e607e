using System;
using UnityEngine;

namespace CatQuest.Data
{
    /// <summary>
    /// Definition of one equipment piece: slot and weapon kind, tier, set, base stats, passive
    /// ability, element, skin, upgrade cost and, for ranged weapons, projectile settings.
    /// </summary>
    public class EquipmentItemData : BaseDatabaseEntry
    {
        /// <summary>
        /// A passive bonus given while the item is equipped, with its amount.
        /// </summary>
        [Serializable]
        public class PassiveAbility
        {
            public PassiveType type;
            public int intValue;
        }

        public string itemNameTerm;
        public Sprite icon;
        public EquipmentPartType partType;
        public WeaponType weaponType;
        public bool isLongWeapon;
        public ItemTier tier;
        public string setName;
        public int attack;
        public int defence;
        public int health;
        public int magic;
        public int baseUpgradeCost;
        public float attackRange;
        public ElementalType elementalType;
        public PassiveAbility passiveAbility = new PassiveAbility();
        public EquipmentSkinData skinData;
        public float projectileDamageMultiplier = 1f;
        public float projectileSpeedMultiplier = 1f;
        public ProjectileFiringPattern projectileFiringPattern;
        public ProjectileLaunchParams projectileLaunchParams;
    }
}
