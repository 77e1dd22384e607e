/*
 * Unique audio-context component holding the name of the idle Chroma animation.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Audio, Unique]
public class ChromaIdleAnimationNameComponent : IComponent
{
    public string value;
}
