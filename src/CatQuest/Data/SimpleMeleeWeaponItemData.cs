namespace CatQuest.Data
{
    /// <summary>
    /// Melee weapon: each swing is an attack around the unit; the third swing of a combo may be
    /// a critical hit.
    /// </summary>
    public class SimpleMeleeWeaponItemData : WeaponItemData
    {
        public override void OnWeaponSwing(GameEntity source, int swingNumber)
        {
            Contexts.sharedInstance.combat.CreateAttack(source, swingNumber);
        }
    }
}
