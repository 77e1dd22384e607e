/*
 * Holds an Audio entity's SoundData; StopBGM and StopAmbient set it to null.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio]
public sealed class SoundComponent : IComponent
{
    public CatQuest.Data.SoundData data;
}
