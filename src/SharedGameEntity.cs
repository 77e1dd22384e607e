/*
 * Behavior Designer shared variable for a GameEntity; the implicit conversion wraps a plain entity
 * in a new instance.
 */
using System;
using BehaviorDesigner.Runtime;

[Serializable]
public class SharedGameEntity : SharedVariable<GameEntity>
{
    public static implicit operator SharedGameEntity(GameEntity value)
    {
        return new SharedGameEntity { Value = value };
    }
}
