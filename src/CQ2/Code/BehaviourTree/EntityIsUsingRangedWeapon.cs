/*
 * Condition that decides whether the entity attacks at range. Monsters use the flag in their unit
 * data, player-controlled entities use the type of their equipped weapon, and any other entity
 * counts as not ranged.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Common")]
    public class EntityIsUsingRangedWeapon : Conditional
    {
        public SharedGameEntity entity;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            bool isRanged = false;
            if(e.isMonster)
            {
                isRanged = e.unit.data.isRanged;
            }
            // This check runs after the monster case, so an entity that is both uses its weapon;
            // with no weapon equipped it counts as not ranged.
            if(e.isPlayerControlled)
            {
                var weapon = ScriptingUtils.GetEquippedItemOnCharacter(e.playerCharacter.value, EquipmentPartType.Weapon);
                isRanged = (weapon.equipment != null && weapon.equipment.itemData.weaponType == WeaponType.Ranged);
            }
            if (!isRanged)
            {
                return TaskStatus.Failure;
            }
            
            return TaskStatus.Success;
        }
    }
}
