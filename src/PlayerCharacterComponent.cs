/*
 * Links an entity to a PlayerCharacter; the primary index allows one entity per value and lets
 * code look it up directly.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class PlayerCharacterComponent : IComponent
{
    [PrimaryEntityIndexAttribute]
    public PlayerCharacter value;
}
