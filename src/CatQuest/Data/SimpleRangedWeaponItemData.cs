namespace CatQuest.Data
{
    /// <summary>
    /// Ranged weapon: each swing fires projectiles. A hero fires with the launch settings of the
    /// weapon it has equipped, a monster with this weapon's own.
    /// </summary>
    public class SimpleRangedWeaponItemData : WeaponItemData
    {
        public override void OnWeaponSwing(GameEntity source, int swingNumber)
        {
            ProjectileLaunchParams launchParams = projectileLaunchParams;

            if (source.isPlayerControlled)
            {
                launchParams = ScriptingUtils.GetEquippedItemOnCharacter(source.playerCharacter.value, EquipmentPartType.Weapon)
                    .equipment.itemData.projectileLaunchParams;
            }

            Contexts.sharedInstance.game.CreateProjectileAttack(source, launchParams);
        }
    }
}
