/*
 * Links a Game entity to a reference to an EnemyHpBar object.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class EnemyHPBarComponent : IComponent
{
    public EnemyHpBar value;
}
