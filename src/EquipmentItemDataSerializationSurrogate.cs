/*
 * Binds the shared base surrogate to EquipmentDatabase.Instance for EquipmentItemData values.
 */
using CatQuest.Data;

public class EquipmentItemDataSerializationSurrogate : BaseSerializationSurrogate<EquipmentDatabase, EquipmentItemData> {
    protected override EquipmentDatabase Instance { get { return EquipmentDatabase.Instance; } }
}
