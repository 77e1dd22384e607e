/// <summary>
/// The SpellData API shared by the entity types of every context that holds SpellDataComponent.
/// </summary>
public interface ISpellDataEntity {

    SpellDataComponent spellData { get; }
    bool hasSpellData { get; }

    void AddSpellData(CatQuest.Data.SpellData newData);
    void ReplaceSpellData(CatQuest.Data.SpellData newData);
    void RemoveSpellData();
}
