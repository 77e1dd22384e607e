/*
 * Action that writes the entity's attack range as a pair from zero to a maximum. Monsters take the
 * maximum from their attackRange component, and other entities take it from the attack range in
 * their equipped weapon's item data.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;
using CatQuest.Data;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    public class GetWeaponRange : Action
    {
        public SharedGameEntity entity;
        public SharedFloat minRange;
        public SharedFloat maxRange;

        public override TaskStatus OnUpdate()
        {
            GameEntity e = entity.Value;
            if (e.isMonster)
            {
                minRange.Value = 0f;
                maxRange.Value = e.attackRange.value;
            }
            else
            {
                var weapon = ScriptingUtils.GetEquippedItemOnCharacter(e.playerCharacter.value, EquipmentPartType.Weapon);
                // With no weapon equipped, both shared floats keep whatever they held before, and
                // the task still succeeds.
                if(weapon.equipment != null)
                {
                    EquipmentItemData equipmentData = weapon.equipment.itemData;
                    minRange.Value = 0f;
                    maxRange.Value = equipmentData.attackRange;
                }
            }
            return TaskStatus.Success;
        }
    }
}
