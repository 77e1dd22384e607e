/*
 * Flag on a world grid command entity that PopGridStateSystem consumes.
 */
using Entitas;

[WorldGrid]
public class PopGridStateCommandComponent : IComponent { }
