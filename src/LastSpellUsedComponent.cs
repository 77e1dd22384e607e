/*
 * Stores the combat entity of the last spell used; changes raise events on the same entity.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game][Event(EventTarget.Self)]
public class LastSpellUsedComponent : IComponent
{
    public CombatEntity spellEntity;
}
