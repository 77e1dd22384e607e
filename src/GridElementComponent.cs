/*
 * Flag marking game entities that the world grid tracks through wrappers.
 */
using Entitas;

[Game]
public class GridElementComponent : IComponent { }
