namespace CatQuest.Data
{
    /// <summary>
    /// Logical weapon of a unit: turns the swings of the attack animations into attacks.
    /// </summary>
    public abstract class WeaponItemData : EquipmentItemData
    {
        /// <summary>
        /// A monster's swing, reached at the hit time of its attack animation; counts as the
        /// first swing.
        /// </summary>
        public void OnWeaponSwing(GameEntity source)
        {
            OnWeaponSwing(source, 1);
        }

        public abstract void OnWeaponSwing(GameEntity source, int swingNumber);
    }
}
