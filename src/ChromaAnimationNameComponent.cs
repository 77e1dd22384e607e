/*
 * Audio-context component holding the name of a Chroma animation to play.
 */
using Entitas;

[AudioAttribute]
public class ChromaAnimationNameComponent : IComponent
{
    public string value;
}
