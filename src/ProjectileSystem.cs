/*
 * Builds the chain that turns a projectile attack request into moving projectiles, and then
 * removes them. ProcessProjectileAttackSystem reacts to each ProjectileAttack entity: it picks an
 * aim direction and a firing pattern, then spawns one or more projectiles with an arming time, a
 * lifetime timer and a speed multiplier. Each frame the logic systems update the homing target,
 * move every projectile through its motion phases, arm it, and start a shrink-out once it arrives
 * or its timer completes. ProjectilePhysicsSystems copies the computed position onto the
 * rigidbody. The view systems destroy the views of entities marked destroyed and update the
 * remaining ones.
 */
using System;
using System.Collections.Generic;
using CatQuest;
using CatQuest.Data;
using CatQuest.Projectiles;
using CatQuest.View;
using Entitas;
using Entitas.Unity;
using UnityEngine;
using SoundData = CatQuest.Data.SoundData;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
using VFXData = CatQuest.Data.VFXData;

/// <summary>
/// Holds no systems of its own.
/// </summary>
public class ProjectileSystems : Feature
{
}

// Moves projectile rigidbodies to their simulated positions
public class ProjectilePhysicsSystems : Feature
{
    public ProjectilePhysicsSystems(Contexts contexts)
    {
        // Computes nothing itself. It only applies the currentPosition worked out by
        // UpdateProjectileMoverStateSystem.
        Add(new ProjectileMoverSystem(contexts));
    }
}

// Manages the lifecycle and motion of projectiles
public class ProjectileLogicSystems : Feature
{
    public ProjectileLogicSystems(Contexts contexts)
    {
        Add(new ProcessProjectileAttackSystem(contexts));
        Add(new CreateProjectileSystem(contexts));
        // Runs before the mover update, so each frame's movement heads for the freshest target
        // position.
        Add(new UpdateProjectileTargetPositionSystem(contexts));
        Add(new UpdateProjectileMoverStateSystem(contexts));
        Add(new UpdateProjectileArmingStateSystem(contexts));
        // Runs after movement, so an arrival detected this frame starts the shrink-out in the same
        // frame.
        Add(new DestroyProjectileSystem(contexts));
    }
}

// Resolves projectile hits
public class ProjectileCombatSystems : Feature
{
    public ProjectileCombatSystems(Contexts contexts)
    {
        Add(new ResolveProjectileHitSystem(contexts));
    }
}

// Manages the lifecycle of projectile views
public class ProjectileViewSystems : Feature
{
    public ProjectileViewSystems(Contexts contexts)
    {
        Add(new CreateProjectileViewControllerSystem(contexts));
        Add(new DestroyProjectileViewControllerSystem(contexts));
    }
}

// Updates the presentation of projectiles
public class ProjectileViewLogicSystems : Feature
{
    public ProjectileViewLogicSystems(Contexts contexts)
    {
        Add(new UpdateProjectileViewControllerSystem(contexts));
    }
}

/// <summary>
/// Handles the end of a projectile's life. Once its lifetime timer completes or it reaches its
/// target, it gets a short timed destroy. During that time its view shrinks to zero, and then the
/// entity is flagged as destroyed.
/// </summary>
public class DestroyProjectileSystem : IExecuteSystem
{
    private IGroup<GameEntity> group;

    public DestroyProjectileSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.Projectile);
    }

    public void Execute()
    {
        // Uses Unity's frame delta directly, while the arming system reads its delta from the time
        // service.
        float dt = Time.deltaTime;
        foreach (GameEntity entity in group)
        {
            // A TimedDestroy is only added when a view controller exists, so the view access below
            // has something to scale.
            if (entity.hasTimedDestroy)
            {
                // Clamped at zero so the scale factor below never goes negative.
                entity.timedDestroy.remainingTime = Mathf.Max(entity.timedDestroy.remainingTime - dt, 0);

                if (entity.timedDestroy.remainingTime <= 0)
                {
                    // DestroyProjectileViewControllerSystem then picks the entity up and tears
                    // down its view.
                    entity.isDestroyed = true; // Mark entity as destroyed.
                }

                // The remaining time is divided by 0.5. For example, 0.1 seconds left gives 0.2,
                // so the view is drawn at a fifth of its full size, and it reaches zero when the
                // timer does.
                float lerpValue = entity.timedDestroy.remainingTime / 0.5f;
                entity.projectileViewController.value.transform.localScale =
                    Vector3.Lerp(Vector3.zero, Vector3.one, lerpValue);
            }
            else if (entity.isTimerComplete || entity.projectileState.arrivedAtTarget)
            {
                if (entity.hasProjectileViewController)
                {
                    // Once TimedDestroy is added, later frames take the first branch, so this runs
                    // only once per projectile.
                    entity.AddTimedDestroy(0.25f);
                    // The collider is switched off so a shrinking projectile cannot hit anything.
                    entity.projectileViewController.value.collider.enabled = false;
                }
            }
        }
    }
}

/// <summary>
/// Destroys the view controllers of destroyed projectiles.
/// </summary>
public class DestroyProjectileViewControllerSystem : IExecuteSystem
{
    private IGroup<GameEntity> group;
    private List<GameEntity> entities = new List<GameEntity>();

    public DestroyProjectileViewControllerSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher
            .AllOf(GameMatcher.ProjectileViewController, GameMatcher.Destroyed));
    }

    public void Execute()
    {
        // The matches are copied into a list because removing the view controller takes the entity
        // out of the group while the loop runs.
        group.GetEntities(entities);

        foreach (GameEntity entity in entities)
        {
            entity.projectileViewController.value.Destroy();
            entity.RemoveProjectileViewController();
        }
    }
}

/// <summary>
/// Reacts to ProjectileAttack entities. It aims, fires one of three patterns, plays the attack
/// effects and destroys the request entity.
/// </summary>
public class ProcessProjectileAttackSystem : ReactiveSystem<GameEntity>
{
    private GameConfigData gameData;

    /// <summary>
    /// Shared scan buffer. The overlap query fills at most 8 colliders, and any further hits are
    /// dropped.
    /// </summary>
    private Collider2D[] colliders = new Collider2D[8];
    private List<GameEntity> monsters = new List<GameEntity>();

    public ProcessProjectileAttackSystem(Contexts contexts) : base(contexts.game)
    {
        gameData = contexts.config.gameConfig.value;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (GameEntity attackEntity in entities)
        {
            GameEntity source = attackEntity.projectileAttack.source;
            ProjectileLaunchParams projectileLaunchParams = attackEntity.projectileLaunchParams.value;
            // An explicit position on the request wins. Otherwise the projectile launches from the
            // source's model launch point.
            Vector3 position = attackEntity.hasPosition ? attackEntity.position.value : GetLaunchPosition(source);

            // Sides are split by layer: player shots look for monster hitboxes, and all other
            // sources look for player hitboxes.
            int monsterMask =
                source.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;

            ProjectileSkinData_Basic projectileSkinData = projectileLaunchParams.projectileSkinData;

            float attackRange = source.attackRange.value;
            float projectileArmingTime = projectileLaunchParams.armingTime;
            float projectileLifetime = projectileLaunchParams.lifetime;

            VFXData vfxData = projectileSkinData.vfxOnAttack;
            SoundData sfxData = projectileSkinData.sfxOnAttack;

            ProjectileFiringPattern firingPattern = GetFiringPattern(source);

            Vector3 direction = source.facing.value;

            GameEntity targetEntity = null;

            if (source.isPlayerControlled)
            {
                // A target the player selected through input takes priority over the automatic
                // scan.
                if (Contexts.sharedInstance.input.hasInputSelectedGameEntity)
                {
                    targetEntity = Contexts.sharedInstance.input.inputSelectedGameEntity.value;
                    direction = Vector3.Normalize(targetEntity.position.value - source.position.value);
                }
                else
                {
                    // Auto-aim: collects hitboxes within attack range, then lets CombatHelper pick
                    // one inside the facing cone.
                    ScanForTargetableMonsters(source.position.value, source.attackRange.value, monsterMask);
                    GameEntity pickedMonster = CombatHelper.PickMonsterWithFacingCone(source, monsters);
                    if (pickedMonster != null)
                    {
                        targetEntity = pickedMonster;
                        var pos = targetEntity.position.value - source.position.value;
                        var mag = pos.magnitude;
                        direction = pos / mag;
                    }
                }

                // Rotate the player to face the projectile direction
                source.facing.value = direction;
            }
            else
            {
                // The AI's current target sets the aim. With no target, the monster fires along
                // its existing facing.
                targetEntity = source.aIState.target;
                if (targetEntity != null)
                {
                    direction = (targetEntity.position.value - source.position.value).normalized;
                }

                // Rotate the monster to face the projectile direction
                source.facing.value = direction;
            }

            // The pattern has a single type, so only one of the three blocks below runs.
            if (firingPattern.type == ProjectileFiringPattern.PatternType.Direct)
            {
                Vector3 targetPosition = position + direction * attackRange;
                ShootToPosition(projectileLaunchParams, source, position, targetPosition, projectileArmingTime,
                    projectileLifetime, attackEntity.isDashAttack);
            }

            if (firingPattern.type == ProjectileFiringPattern.PatternType.Spread)
            {
                for (int i = 0; i < firingPattern.numberOfProjectiles; i++)
                {
                    // 360 / n is integer division. With 4 projectiles the angles are 0, 90, 180
                    // and 270.
                    float angle = i * (360 / firingPattern.numberOfProjectiles);
                    // Spread angles start from world +X, not from the aim direction.
                    Vector3 radialDirection = Quaternion.Euler(0, 0, angle) * Vector3.right;

                    Vector3 targetPosition = position + radialDirection * attackRange;
                    ShootToPosition(projectileLaunchParams, source, position, targetPosition, projectileArmingTime,
                        projectileLifetime, attackEntity.isDashAttack);
                }
            }

            if (firingPattern.type == ProjectileFiringPattern.PatternType.Cone)
            {
                for (int i = 0; i < firingPattern.numberOfProjectiles; i++)
                {
                    // Spreads the shots from -coneAngle/2 to +coneAngle/2 in steps of
                    // coneAngle/(n-1). With 60 and 3, the angles are -30, 0 and 30.
                    float angle = i * firingPattern.coneAngle / Mathf.Max(firingPattern.numberOfProjectiles - 1, 1) -
                                  firingPattern.coneAngle / 2f;
                    // Cone angles rotate the aim direction around Z, so the fan is centred on the
                    // target.
                    Vector3 radialDirection = Quaternion.Euler(0, 0, angle) * direction;

                    Vector3 targetPosition = position + radialDirection * attackRange;
                    ShootToPosition(projectileLaunchParams, source, position, targetPosition, projectileArmingTime,
                        projectileLifetime, attackEntity.isDashAttack);
                }
            }

            // The attack effect is placed a short way along the aim direction from the launch
            // point.
            Contexts.sharedInstance.game.CreateVFX(vfxData, position + direction * 0.1f);
            Contexts.sharedInstance.audio.CreateSFX(sfxData);

            // Destroying the request entity makes each attack fire exactly once.
            attackEntity.Destroy();
        }
    }

    /// <summary>
    /// The collector may hand back an entity that has since lost the component, so it is checked
    /// again here.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
        return entity.hasProjectileAttack;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.ProjectileAttack);
    }

    /// <summary>
    /// Picks which model point the projectile leaves from.
    /// </summary>
    private Vector3 GetLaunchPosition(GameEntity source)
    {
        if (source.isMonster)
        {
            return source.unitViewController.value.model.backLaunchPoint.position;
        }
        else
        {
            // valid values are between [-1, 1], with 1 being all the way back and -1 all the way front
            if (source.facing.value.y > 0.075f)
            {
                return source.unitViewController.value.model.backLaunchPoint.position;
            }
            else
            {
                return source.unitViewController.value.model.frontLaunchPoint.position;
            }
        }
    }

    private void ShootToPosition(ProjectileLaunchParams projectileLaunchParams, GameEntity source,
        Vector3 launchPosition, Vector3 targetPosition, float armingTime, float lifetime, bool isDashAttack)
    {
        // The spawn command creates the projectile entity. The components added below set its
        // arming delay, its lifetime and its speed.
        GameEntity projectile = Contexts.sharedInstance.game.CreateProjectileCommand(ProjectileCommand.Spawn,
            projectileLaunchParams, source, launchPosition, targetPosition);

        projectile.AddProjectileArmingTime(armingTime);
        // When this timer completes, DestroyProjectileSystem starts the shrink-out.
        projectile.AddTimer(lifetime, true);

        // Player projectiles take the equipped weapon's multiplier, and a multiplier is added only
        // when a weapon is equipped. Monster projectiles take it from their unit data.
        if (source.isPlayerControlled)
        {
            var equippedItemOnCharacter =
                ScriptingUtils.GetEquippedItemOnCharacter(source.playerCharacter.value,
                    EquipmentPartType.Weapon);
            if (equippedItemOnCharacter.equipment != null)
            {
                projectile.AddMoveSpeedMultiplier(equippedItemOnCharacter.equipment.itemData
                    .projectileSpeedMultiplier);
            }
        }
        else
        {
            projectile.AddMoveSpeedMultiplier(source.unit.data.projectileSpeedMultiplier);
        }

        projectile.isDashAttack = isDashAttack;
    }

    // Find all monsters within range
    private void ScanForTargetableMonsters(Vector3 position, float maxRange, int mask)
    {
        // The shared list is cleared so that only this call's hits are in it.
        monsters.Clear();

        int count = Physics2D.OverlapCircleNonAlloc(position, maxRange, colliders, mask);
        for (int i = 0; i < count; i++)
        {
            // Each hit collider is mapped back to its game entity through its entity link.
            monsters.Add(colliders[i].gameObject.GetEntityLink().entity as GameEntity);
        }
    }

    private ProjectileFiringPattern GetFiringPattern(GameEntity entity)
    {
        if (entity.isPlayerControlled)
        {
            var equippedItemOnCharacter =
                ScriptingUtils.GetEquippedItemOnCharacter(entity.playerCharacter.value,
                    EquipmentPartType.Weapon);
            // Player patterns come from the equipped weapon. Other units use the pattern in their
            // unit data.
            return equippedItemOnCharacter.equipment.itemData.projectileFiringPattern;
        }
        else
        {
            return entity.unit.data.projectileFiringPattern;
        }
    }
}


public class ProjectileMoverSystem : IExecuteSystem
{
    private IGroup<GameEntity> group;

    public ProjectileMoverSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Projectile, GameMatcher.ProjectileViewController));
    }

    public void Execute()
    {
        foreach (GameEntity entity in group)
        {
            // Moves through the rigidbody instead of setting the transform, so the movement goes
            // through Unity's physics.
            entity.projectileViewController.value.rb.MovePosition(entity.projectileState.currentPosition);
        }
    }
}

public class UpdateProjectileArmingStateSystem : IExecuteSystem
{
    private ITimeService timeService;
    private IGroup<GameEntity> group;
    private List<GameEntity> buffer = new List<GameEntity>();

    public UpdateProjectileArmingStateSystem(Contexts contexts)
    {
        // Uses the time service's delta, so arming follows that clock rather than Unity's.
        timeService = contexts.framework.timeService.value;
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Projectile, GameMatcher.ProjectileArmingTime));
    }

    public void Execute()
    {
        float deltaTime = timeService.deltaTime;
        // The matches are copied because removing ProjectileArmingTime takes the entity out of the
        // group during the loop.
        group.GetEntities(buffer);
        foreach (GameEntity entity in buffer)
        {
            // For example, an arming time of 0.2 with a delta of 0.1 arms the projectile on the
            // second frame.
            entity.projectileArmingTime.value -= deltaTime;
            if (entity.projectileArmingTime.value <= 0)
            {
                entity.isActive = true; // Projectile is considered active and armed once isActive is true.
                entity.RemoveProjectileArmingTime();
            }
        }
    }
}

/// <summary>
/// Updates the state of the motion controllers
/// </summary>
public class UpdateProjectileMoverStateSystem : IExecuteSystem
{
    /// <summary>
    /// Each frame it moves every projectile along its current motion phase. Near a phase's stop
    /// point it blends into the next phase, and it marks arrival at the target.
    /// </summary>
    private IGroup<GameEntity> group;

    public UpdateProjectileMoverStateSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.Projectile);
    }

    public void Execute()
    {
        float dt = Time.deltaTime;
        foreach (GameEntity entity in group)
        {
            ProjectileStateComponent state = entity.projectileState;
            ProjectileMotionData data = entity.projectileLaunchParams.value.projectileMotionData;

            // Get motion phase
            MotionPhase phase = data.motionPhases[state.currentMotionPhaseIndex];

            // Retrieve current position
            Vector3 position = state.currentPosition;

            // Final position will be updated according to the logic below
            Vector3 finalPosition;

            // Sync the target position
            entity.projectileState.targetPosition = entity.projectileTargetPosition.value;

            float speedMultiplier = entity.moveSpeedMultiplier.value;

            // If we've reached the target position
            Vector3 diff = state.targetPosition - position;
            // A projectile counts as arrived if it already arrived, is within 0.1 units of the
            // target in XY (squared distance 0.01), or has passed it. For example, moving along +X
            // with the target at diff (-0.5, 0) gives a negative dot product, which counts as
            // arrived.
            bool targetHasTravelledPastTarget = state.arrivedAtTarget ||
                                                ((Vector2)diff).sqrMagnitude < 0.01f ||
                                                Vector3.Dot(entity.moveDirection.value, diff) < 0;

            if (targetHasTravelledPastTarget)
            {
                // From here on the projectile is skipped every frame, so it freezes and its
                // timeAlive stops counting.
                state.arrivedAtTarget = targetHasTravelledPastTarget;
                continue;
            }

            // A throw phase gets one random throw vector when it is first entered, not a new one
            // every frame.
            if (state.currentPhase != phase && phase.driver == MotionDriverType.Throw)
            {
                state.throwVector = GetThrowVector(phase, entity.moveDirection.value);
                state.currentPhase = phase;
            }

            // Advance to the next motion phase
            if (state.currentMotionPhaseIndex < data.motionPhases.Length - 1)
            {
                // A blendAt of zero or more measures distance from launch. A negative blendAt
                // measures the remaining distance as a negative number, so blendAt -3 and stopAt
                // -1 blend between 3 and 1 units from the target.
                float currentPhasePoint = 0;
                if (phase.blendAt >= 0)
                    currentPhasePoint = GetDistanceTravelled(entity);
                if (phase.blendAt < 0)
                    currentPhasePoint = -GetDistanceRemaining(entity);

                // When blendAt equals stopAt, the window is skipped, which also keeps the blend
                // division from dividing by zero.
                if (currentPhasePoint >= phase.blendAt && currentPhasePoint <= phase.stopAt &&
                    phase.blendAt != phase.stopAt)
                {
                    // Perform blending
                    float currentPhaseSpeed;
                    Vector3 currentPhasePosition;
                    // Both phase drivers start from the same current position and moveSpeed. Their
                    // results are then blended.
                    ExecuteMotionPhaseDriver(phase, entity, dt, speedMultiplier, out currentPhaseSpeed,
                        out currentPhasePosition);

                    MotionPhase nextPhase = data.motionPhases[state.currentMotionPhaseIndex + 1];

                    if (state.nextPhase != nextPhase && nextPhase.driver == MotionDriverType.Throw)
                    {
                        state.throwVector = GetThrowVector(nextPhase, entity.moveDirection.value);
                        state.nextPhase = nextPhase;
                    }

                    float nextPhaseSpeed;
                    Vector3 nextPhasePosition;
                    ExecuteMotionPhaseDriver(nextPhase, entity, dt, speedMultiplier, out nextPhaseSpeed,
                        out nextPhasePosition);

                    // The fraction uses the phase point's offset from blendAt. For example,
                    // blendAt 2, stopAt 4 and a point of 3 give (3 - 2) / 2 = 0.5.
                    float blendValue = (currentPhasePoint - phase.blendAt) / (phase.stopAt - phase.blendAt);
                    entity.moveSpeed.value = Formula.Blend(currentPhaseSpeed, nextPhaseSpeed, blendValue);
                    finalPosition = Formula.Blend(currentPhasePosition, nextPhasePosition, blendValue);

                    // The distance travelled grows by the actual length of the step, and the
                    // blendAt and stopAt checks depend on it.
                    state.distanceTravelled += (finalPosition - position).magnitude;
                    state.currentPosition = finalPosition;
                }
                else
                {
                    // The phase advances when its stop point is passed or its timeout is exceeded.
                    // The timeout is compared with timeAlive, the total time across all phases.
                    if (currentPhasePoint > phase.stopAt ||
                        (phase.timeout > 0 && state.timeAlive > phase.timeout))
                    {
                        // The phase advances by at most one per frame.
                        state.currentMotionPhaseIndex++;
                        phase = data.motionPhases[state.currentMotionPhaseIndex];
                        state.currentPhase = phase;

                        if (state.nextPhase != phase && phase.driver == MotionDriverType.Throw)
                        {
                            state.throwVector = GetThrowVector(phase, entity.moveDirection.value);
                            state.nextPhase = null;
                        }
                    }

                    // Continue execution of the current motion phase
                    ExecuteMotionPhaseDriver(phase, entity, dt, speedMultiplier, out entity.moveSpeed.value,
                        out finalPosition);
                    state.distanceTravelled += (finalPosition - position).magnitude;
                    state.currentPosition = finalPosition;
                }
            }
            else
            {
                // Continue execution of the current motion phase
                ExecuteMotionPhaseDriver(phase, entity, dt, speedMultiplier, out entity.moveSpeed.value,
                    out finalPosition);
                state.distanceTravelled += (finalPosition - position).magnitude;
                state.currentPosition = finalPosition;
            }

            // Counts only frames in which the projectile moved, because arrived projectiles skip
            // this line.
            state.timeAlive += dt;
        }
    }

    private float GetDistanceTravelled(GameEntity e)
    {
        return e.projectileState.distanceTravelled;
    }

    private float GetDistanceRemaining(GameEntity e)
    {
        return (e.projectileState.targetPosition - e.projectileState.currentPosition).magnitude;
    }

    /// <summary>
    /// Randomly picks a side. Above 0.5 it takes an angle from the negative range as given,
    /// otherwise it negates an angle from the positive range. It then rotates the phase's throw
    /// vector by that angle about Z and by the facing rotation.
    /// </summary>
    private Vector3 GetThrowVector(MotionPhase motionPhase, Vector3 facing)
    {
        float sign = Random.value > 0.5f
            ? Random.Range(motionPhase.negativeMinimum, motionPhase.negativeMaximum)
            : -Random.Range(motionPhase.positiveMinimum, motionPhase.positiveMaximum);
        Quaternion direction = Quaternion.Euler(0, 0, sign);
        Quaternion R = direction * Quaternion.LookRotation(facing);
        Vector3 v = R * motionPhase.throwVector;

        return v;
    }

    private void ExecuteMotionPhaseDriver(MotionPhase phase, GameEntity e, float dt, float speedMultiplier,
        out float speed,
        out Vector3 position)
    {
        // Unknown driver types fall through to guidance.
        switch (phase.driver)
        {
            case MotionDriverType.Guidance:
            default:
                ExecuteGuidanceDriver(phase, e, dt, speedMultiplier, out speed, out position);
                break;

            case MotionDriverType.Throw:
                ExecuteThrowDriver(phase, e, dt, speedMultiplier, out speed, out position);
                break;
        }
    }

    /// <summary>
    /// Executes the guidance motion driver
    /// </summary>
    /// <param name="phase">The motion phase data</param>
    private void ExecuteGuidanceDriver(MotionPhase phase, GameEntity e, float dt, float speedMultiplier,
        out float speed,
        out Vector3 position)
    {
        // The multiplier is applied after the clamp. For example, moveSpeed 8, acceleration 4, dt
        // 0.5, maxSpeed 10 and multiplier 1.5 give min(10, 10) × 1.5 = 15, which is then stored as
        // the new moveSpeed.
        speed = Mathf.Clamp(e.moveSpeed.value + phase.acceleration * dt, phase.minSpeed, phase.maxSpeed) *
                speedMultiplier;

        // MoveTowards never steps past the target position.
        position = Vector3.MoveTowards(e.projectileState.currentPosition, e.projectileState
            .targetPosition, speed * dt);
    }

    private void ExecuteThrowDriver(MotionPhase phase, GameEntity e, float dt, float speedMultiplier, out float speed,
        out Vector3 position)
    {
        speed = Mathf.Clamp(e.moveSpeed.value + phase.acceleration * dt, phase.minSpeed, phase.maxSpeed) *
                speedMultiplier;
        // Ignores the target and moves along the throw vector, so arrival relies on the distance
        // and overshoot tests.
        position = e.projectileState.currentPosition + e.projectileState.throwVector * speed * dt;
    }
}

public class UpdateProjectileTargetPositionSystem : IExecuteSystem
{
    private IGroup<GameEntity> group;
    private List<GameEntity> buffer = new List<GameEntity>();

    public UpdateProjectileTargetPositionSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Projectile, GameMatcher.ProjectileTargetEntity));
    }

    public void Execute()
    {
        // The matches are copied because removing ProjectileTargetEntity takes the entity out of
        // the group during the loop.
        group.GetEntities(buffer);

        foreach (var e in buffer)
        {
            var target = e.projectileTargetEntity.value;

            // A killed or despawned target stops homing.
            if (target.isKilled || target.isDespawned)
            {
                e.RemoveProjectileTargetEntity();
            }

            // The target's position is still copied this frame. Later frames keep the last copied
            // position, which then acts as a fixed target.
            e.projectileTargetPosition.value = target.view.transform.position;
        }
    }
}

public class UpdateProjectileViewControllerSystem : IExecuteSystem
{
    private IGroup<GameEntity> group;

    public UpdateProjectileViewControllerSystem(Contexts contexts)
    {
        group = contexts.game.GetGroup(GameMatcher.ProjectileViewController);
    }

    public void Execute()
    {
        foreach (GameEntity entity in group)
        {
            // Each view controller runs its own per-frame update.
            entity.projectileViewController.value.Execute();
        }
    }
}
