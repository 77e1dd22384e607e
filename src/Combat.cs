/*
 * Declares the components that combat entities carry: flags for attacks, hits, spells and cleanup,
 * plus data components for damage, healing, positions, projectile and caster stats, timers and
 * links between entities. Classes with no fields are flags, so an entity either has one or not.
 * Classes with fields hold values that CombatEntity writes by filling an instance and adding or
 * replacing it in that component's slot. Fields marked EntityIndex let an entity be found from the
 * collider or GameEntity it holds. Unique marks components meant for at most one entity in the
 * context.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

[Entity, Combat]
public class AttackComponent : IComponent { }

[Entity, Combat]
public class AttackHitComponent : IComponent { }

[Entity, Combat]
public sealed class AttackRangeComponent : IComponent {
    public float value;
}

[Entity, Combat]
public sealed class AttackTellComponent : IComponent {
    public AttackTell value;
}

[Entity, Combat]
public sealed class CamShakeIntensityComponent : IComponent {
    public int level;
}

[Entity, Combat]
public sealed class ColliderComponent : IComponent {

    /// <summary>
    /// A plain entity index rather than a primary one, so several entities may hold the same
    /// collider and a lookup returns all of them.
    /// </summary>
    [EntityIndex]
    public Collider2D value;
}

/// <summary>
/// FlagPrefix replaces the usual "is" prefix, so the flag property on the entity is named
/// markedForCleanup.
/// </summary>
[Entity, Combat, FlagPrefix("markedFor")]
public class CleanupComponent : IComponent { }

[Entity, Combat]
public sealed class CombatDestroyedListenerComponent : IComponent {
    public List<ICombatDestroyedListener> value;
}

[Entity, Combat]
public class CriticalHitComponent : IComponent { }

[Entity, Combat]
public sealed class DamageComponent : IComponent {
    public int value;
}

/// <summary>
/// Unique: at most one entity in the context is meant to carry this flag.
/// </summary>
[Entity, Combat, Unique]
public sealed class DamageTextComponent : IComponent { }

[Entity, Combat]
public class DashAttackComponent : IComponent { }

[Entity, Combat]
public class DashAttackHitComponent : IComponent { }

[Entity, Combat]
public class DestroyedComponent : IComponent { }

[Entity, Combat]
public sealed class DamageTypeComponent : IComponent {
    public DamageType value;
}

[Entity, Combat]
public sealed class ElementalTypeComponent : IComponent {
    public ElementalType value;
}

[Entity, Combat]
public sealed class HealComponent : IComponent {
    public int value;
}

[Entity, Combat]
public sealed class ManaRegenComponent : IComponent {
    public int value;
}

/// <summary>
/// Also tagged Meta, so this one position component is declared for that context as well as the
/// combat ones.
/// </summary>
[Entity, Combat, Meta]
public sealed class PositionComponent : IComponent {
    public Vector3 value;
}

[Entity, Combat]
public class ProjectileHitComponent : IComponent { }

/// <summary>
/// The flat damage with its buff and the two percentage rates live side by side.
/// usePercentageDamage is only stored here; the code that reads the component chooses between them.
/// </summary>
[Entity, Combat]
public sealed class ProjectileStatsComponent : IComponent {
    public int damage;
    public int damageBuff;
    public bool usePercentageDamage;
    public float percentageDamageToPlayer;
    public float percentageDamageToEnemy;
    public ElementalType elementalType;
}

/// <summary>
/// Mirrors SensorComponent: a sensed entity lists its sources and a sensor lists its targets. Both
/// single-entity fields are indexed. The lists are held by reference, so editing one in place
/// raises no component event.
/// </summary>
[Entity, Combat]
public sealed class SensedByComponent : IComponent {
    [EntityIndex]
    public GameEntity target;

    public List<GameEntity> sources;
}

[Entity, Combat]
public sealed class SensorComponent : IComponent {
    [EntityIndex]
    public GameEntity source;

    public List<GameEntity> targets;
}

[Entity, Combat]
public sealed class SourceComponent : IComponent {
    public GameEntity value;
}

[Entity, Combat]
public sealed class SpellAreaCommandComponent : IComponent {
    public bool enter;
}

[Entity, Combat]
public class SpellAreaEffectComponent : IComponent { }

[Entity, Combat]
public sealed class SpellCasterStatsComponent : IComponent {
    public int magicStat;
    public int fireElementBuff;
    public int iceElementBuff;
    public int lightningElementBuff;
    public int arcaneElementBuff;
    public int physicalBuff;
    public int healingBuff;
    public int royalElementBuff;
    public int magicBuff;
}

[Entity, Combat]
public class SpellCommandComponent : IComponent { }

[Entity, Combat]
public class SpellComponent : IComponent { }

[Entity, Combat]
public class SpellEffectProcessed : IComponent { }

[Entity, Combat]
public class SpellHitComponent : IComponent { }

[Entity, Combat]
public sealed class SpellDataComponent : IComponent {
    public SpellData data;
}

[Entity, Combat]
public sealed class SpellInstantEffectComponent : IComponent {
    public InstantEffect value;
}

[Entity, Combat]
public sealed class SpellLevelComponent : IComponent {
    public int value;
}

[Entity, Combat]
public sealed class SpellOverTimeEffectComponent : IComponent {
    public OverTimeEffect value;
}

[Entity, Combat]
public sealed class SpellPositionComponent : IComponent {
    public Vector3 value;
}

[Entity, Combat]
public class SpellRemoveEffectComponent : IComponent { }

[Entity, Combat]
public sealed class SpellSlotComponent : IComponent {
    public int value;
}

[Entity, Combat]
public sealed class SpellStatModifierComponent : IComponent {
    public StatModifier modifier;
}

/// <summary>
/// Indexed by target, so the stack entries kept for one entity can be found from that entity.
/// </summary>
[Entity, Combat]
public sealed class SpellStatusStackComponent : IComponent {
    [EntityIndex]
    public GameEntity target;

    public List<SpellStatusStackEntry> entries;
}

[Entity, Combat]
public sealed class SpellTicksComponent : IComponent {
    public int value;
    public int remainingTicks;
}

[Entity, Combat, Unique]
public sealed class SpellViewControllerComponent : IComponent {
    public SpellViewController value;
}

[Entity, Combat]
public sealed class TargetComponent : IComponent {
    [EntityIndex]
    public GameEntity value;
}

[Entity, Combat]
public class TimerCompleteComponent : IComponent { }

/// <summary>
/// remainingTime and update are always written together by AddTimer and ReplaceTimer.
/// </summary>
[Entity, Combat]
public sealed class TimerComponent : IComponent {
    public float remainingTime;
    public bool update;
}

[Entity, Combat, Unique]
public class TrapTerminateComponent : IComponent { }

/// <summary>
/// Unique, so the swing count is meant to live on a single entity.
/// </summary>
[Entity, Combat, Unique]
public sealed class WeaponSwingNumberComponent : IComponent {
    public int value;
}
