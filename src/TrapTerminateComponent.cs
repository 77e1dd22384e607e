/*
 * Data-less Combat flag with an empty body and no fields.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class TrapTerminateComponent : IComponent
{}
