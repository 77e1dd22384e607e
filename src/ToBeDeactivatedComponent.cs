/*
 * Flag GameEntityWrapper sets when the entity's grid cell becomes inactive.
 */
using Entitas;

[WorldGrid, Game]
public class ToBeDeactivatedComponent : IComponent { }
