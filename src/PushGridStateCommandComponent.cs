/*
 * Flag on a world grid command entity that PushGridStateSystem consumes.
 */
using Entitas;

[WorldGrid]
public class PushGridStateCommandComponent : IComponent { }
