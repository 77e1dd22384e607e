/*
 * Game-context integer that counts remaining frames.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class HitStopComponent : IComponent
{
    public int remainingFrames;
}
