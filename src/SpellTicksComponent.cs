/*
 * Combat component with an integer tick value and a count of remaining ticks.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellTicksComponent : IComponent
{
    public int value;
    public int remainingTicks;
}
