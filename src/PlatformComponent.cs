/*
 * Entitas component holding the single Platform value of the config context.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config]
[Unique]
public class PlatformComponent : IComponent {
    public Platform value;
}
