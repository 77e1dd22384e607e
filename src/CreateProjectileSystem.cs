/*
 * Turns each projectile command entity into a live projectile entity, then destroys the command.
 * It copies the owner, targets, launch parameters, position, stats, unit filter, dash flag and
 * timer. It derives the move direction from the position toward the target. Acceleration, speed
 * and the starting flight state are seeded from the first motion phase of the launch data.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Gardaro.Framework;
using CatQuest;

public class CreateProjectileSystem : Entitas.IExecuteSystem, Entitas.ISystem
{
    GameContext                 gameContext;
    IGroup<GameEntity>		    group;
    /// <summary>
    /// GetEntities fills this reused buffer, so destroying entities inside the loop does not change
    /// what is being iterated.
    /// </summary>
    List<GameEntity>			entities    = new List<GameEntity>();

	public CreateProjectileSystem(Contexts contexts)
	{
        gameContext         = contexts.game;
        group               = gameContext.GetGroup(GameMatcher.ProjectileCommand);
	}

	public void Execute()
	{
		group.GetEntities(entities);

		foreach (GameEntity e in entities)
		{
            // Only phase 0 is read, so the motion data needs at least one phase.
            var motionPhase = e.projectileLaunchParams.value.projectileMotionData.motionPhases[0];
            
            float acceleration = Formula.FloatWithRange(motionPhase.acceleration, motionPhase.accelerationRange);
            // From (0,0,0) toward (3,4,0) this gives (0.6,0.8,0), which is used for both facing
            // and move direction.
            Vector3 direction = (e.projectileTargetPosition.value - e.position.value).normalized;
            var go = gameContext.CreateEntity();
            go.isProjectile = true;
            if (e.hasOwner)
			{
				// Set owner
				go.AddOwner(e.owner.value);
			}

            // Set target entity
            if (e.hasProjectileTargetEntity)
            {
                go.AddProjectileTargetEntity(e.projectileTargetEntity.value);
            }
			
			go.AddProjectileTargetPosition(e.projectileTargetPosition.value);

            go.AddProjectileLaunchParams(e.projectileLaunchParams.value);

            // Set starting position
            go.AddPosition(e.position.value);
            
            // Initialize State (initialized first in order to override the direction)
            go.AddMoveAcceleration(acceleration);
            // Read without a has-check, like position, target position, launch params, stats and
            // unit filter, so every command must carry them. Owner, target entity, move speed,
            // arming time and timer are optional.
            go.AddMoveSpeedMultiplier(e.moveSpeedMultiplier.value);
            go.AddFacing(direction);
            go.AddMoveDirection(direction);
            
            // Set initial speed
            if (e.hasMoveSpeed)
            {
                // A MoveSpeed already on the command takes priority over the phase's ranged speed.
                go.AddMoveSpeed(e.moveSpeed.value); // Used direction buff
            }
            else
            {
                float speed = Formula.FloatWithRange(motionPhase.speed, motionPhase.speedRange);
                go.AddMoveSpeed(speed); // Random speed
            }
            
            // Set stats
            go.AddProjectileStats(e.projectileStats.damage, e.projectileStats.damageBuff, e.projectileStats.usePercentageDamage, 
                e.projectileStats.percentageDamageToPlayer, e.projectileStats.percentageDamageToEnemy, e.projectileStats.elementalType);
            
            // Set state
            go.AddProjectileState(0, e.position.value, e.position.value, e.projectileTargetPosition.value, motionPhase.throwVector, null, null, 0, 0, false);

            // Set driver properties
            go.AddProjectileMotionPhase(motionPhase.driver, motionPhase.acceleration, motionPhase.accelerationRange, 
                                        motionPhase.speed, motionPhase.speedRange, motionPhase.minSpeed, motionPhase.maxSpeed);
            
            // Unit Type Filter
            go.AddUnitTypeFilter(e.unitTypeFilter.value);
            
            // Set Projectile Dash Attack
            go.isDashAttack = e.isDashAttack;
            
            // Set armming time
            float armingTime = e.hasProjectileArmingTime ? e.projectileArmingTime.value : 0f;
            go.AddProjectileArmingTime(armingTime);
            
            if (e.hasTimer)
            {
                go.AddTimer(e.timer.remainingTime, e.timer.update);
            }
            
            // Destroying the command also removes it from the ProjectileCommand group, so each
            // command is processed once.
            e.Destroy();
		}
	}
}
