/*
 * Combat component keyed by its target GameEntity through a primary index, so each target maps to
 * one entity. Each entry in its list pairs an integer count with an OverTimeEffect.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[Combat]
public class SpellStatusStackComponent : IComponent
{
    [PrimaryEntityIndex]
    public GameEntity target;
    public List<SpellStatusStackEntry> entries;
}

public class SpellStatusStackEntry
{
    public int count;
    public CatQuest.Data.OverTimeEffect overTimeEffect;
}
