/*
 * Flag GameEntityWrapper sets when the entity's grid cell becomes active.
 */
using Entitas;

[WorldGrid, Game]
public class ToBeActivatedComponent : IComponent { }
