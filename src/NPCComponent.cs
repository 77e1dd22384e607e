using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Marks a unit as an NPC for the activate, deactivate and spawn systems.
/// </summary>
[GameAttribute]
public class NPCComponent : IComponent
{
    // empty tag component
}
