/*
 * Game-context list of stack entries; editing the list in place does not raise the Self event.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;

[Game]
[Event(EventTarget.Self)]
public class SpellStatusRefComponent: IComponent
{
    public List<SpellStatusStackEntry> entries;
}
