/*
 * Combat component whose only field is a boolean named enter.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SpellAreaCommandComponent : IComponent
{
    public bool enter;
}
