/*
 * Entitas component holding the single Device value of the config context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config]
[Unique]
public class DeviceComponent : IComponent {
    public Device value;
}
