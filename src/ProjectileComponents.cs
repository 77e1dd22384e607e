/*
 * Declares the Entitas components and serializable data that describe projectiles: launch and skin
 * data, per-phase motion settings, running flight state, damage stats and targets. The Game and
 * Combat attributes choose the context each component belongs to, and ProjectileStatsComponent is
 * in both. CreateProjectileSystem fills most of these from a command entity when the projectile is
 * created.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class ProjectileArmingTimeComponent : IComponent
{
    public float value;
}

[Game]
public class ProjectileAttackComponent : IComponent
{
    public GameEntity source;
}

/// <summary>
/// A flag component with no fields; CreateProjectileSystem sets it through isProjectile.
/// </summary>
[Game]
public class Projectile : IComponent
{
}

[System.Serializable]
public class ProjectileFiringPattern
{
    public enum PatternType
    {
        Direct = 0,
        Spread = 1,
        Cone   = 2,
    }
    public PatternType type;

    public int      numberOfProjectiles;
    
    public float    coneAngle;

    bool IsDirect() { return type == PatternType.Direct; }
    bool IsSpread() { return type == PatternType.Spread; }
    bool IsCone()   { return type == PatternType.Cone; }
}

[Combat]
public sealed class ProjectileHitComponent : IComponent
{

}

[System.Serializable]
public class ProjectileLaunchParams
{
    public CatQuest.Data.ProjectileSkinData_Basic         projectileSkinData;
    
    public CatQuest.Data.ProjectileMotionData      projectileMotionData;

    public float        armingTime;

    public float        lifetime = 30.0f;
}

[Game]
public class ProjectileLaunchParamsComponent : IComponent
{
    public ProjectileLaunchParams value;
}

[Game]
public class ProjectileMotionPhaseComponent : IComponent
{
    /// <summary>
    /// CreateProjectileSystem fills these from the first motion phase, keeping the raw values and
    /// ranges rather than the rolled acceleration and speed.
    /// </summary>
    public CatQuest.Projectiles.MotionDriverType driverType;
    public float acceleration;
    public float accelerationRange;
    public float speed;
    public float speedRange;
    public float minSpeed;
    public float maxSpeed;
}

[Game]
public class ProjectileStateComponent : IComponent
{
    /// <summary>
    /// Starts at 0, the phase CreateProjectileSystem seeds the motion from.
    /// </summary>
    public int          currentMotionPhaseIndex;

    public Vector3      launchPosition;
    public Vector3      currentPosition;
    public Vector3      targetPosition;
    public Vector3      throwVector;

    public CatQuest.Projectiles.MotionPhase currentPhase;
    public CatQuest.Projectiles.MotionPhase nextPhase;

    public float        distanceTravelled;
    public float        timeAlive;

    /// <summary>
    /// Set true by ProjectileViewController when the projectile hits a valid unit or a non-unit
    /// collider; CreateProjectileSystem starts it false.
    /// </summary>
    public bool         arrivedAtTarget;
}

[Game, Combat]
public class ProjectileStatsComponent : IComponent
{
    public int              damage;
    public int              damageBuff;
    public bool             usePercentageDamage;
    public float            percentageDamageToPlayer;
    public float            percentageDamageToEnemy;
    public ElementalType    elementalType;
}

[Game]
public class ProjectileTargetEntityComponent : IComponent
{
    public GameEntity value;
}

[Game]
public class ProjectileTargetPositionComponent : IComponent
{
    public Vector3 value;
}
