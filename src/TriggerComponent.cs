/*
 * Links an entity to one GameTrigger; the primary index lets code find the single entity for a
 * trigger.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public class TriggerComponent : IComponent
{
    [PrimaryEntityIndexAttribute]
    public GameTrigger value;
}
