/*
 * Action that picks the dash-charge range for a player character from the game config. It uses the
 * long-weapon setting when the equipped weapon is marked long, and the normal-weapon setting
 * otherwise, including when nothing is equipped.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using CQ2.Code;
using UnityEngine;

namespace CQ2.Code.BehaviourTree
{
    [TaskCategory("Cat Quest/Entity")]
    public class GetDashChargeRange : Action
    {
        public SharedGameEntity entity;
        public SharedFloat storeIn;

        public override TaskStatus OnUpdate()
        {
            var e = entity.Value;
            // Local helper that reads the config from the shared config context each time it is
            // called.
            GameConfigData GetGameConfig() => Contexts.sharedInstance.config.gameConfig.value;
            var weapon = ScriptingUtils.GetEquippedItemOnCharacter(e.playerCharacter.value, CatQuest.Data.EquipmentPartType.Weapon);
            bool longWeapon = weapon.equipment != null && weapon.equipment.itemData.isLongWeapon;
            var weaponSettings = GetGameConfig().weaponSettings;
            var dashChargeRange = longWeapon ? weaponSettings.longWeapon.dashChargeRange : weaponSettings.normalWeapon.dashChargeRange;
            storeIn.Value = dashChargeRange;
            return TaskStatus.Success;
        }
    }
}
