using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The SpellSlot API shared by the entity types of every context that holds SpellSlotComponent.
/// </summary>
public interface ISpellSlotEntity {

    CatQuest.SpellSlotComponent spellSlot { get; }
    bool hasSpellSlot { get; }

    void AddSpellSlot(int newValue);
    void ReplaceSpellSlot(int newValue);
    void RemoveSpellSlot();
}
