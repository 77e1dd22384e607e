/*
 * Entitas component holding one CameraPreset, unique within the config context.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config]
[Unique]
public class CameraPresetComponent : IComponent {
    public CameraPreset value;
}
