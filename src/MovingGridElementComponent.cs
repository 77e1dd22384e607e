/*
 * Flag; with GridElement, CQ1GridSystem re-places the entity's grid cell each frame.
 */
using Entitas;

[Game]
public class MovingGridElementComponent : IComponent { }
