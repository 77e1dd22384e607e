/*
 * Puts a monster into combat mode whenever a combat entity with a source and a target records any
 * kind of hit against it.
 */
using System.Collections.Generic;
using Entitas;

public class ProcessCombatActionsSystem : ReactiveSystem<CombatEntity>
{
	public ProcessCombatActionsSystem(Contexts contexts) : base(contexts.combat) { }

	protected override void Execute(List<CombatEntity> entities)
	{
		foreach (CombatEntity e in entities)
		{
			if (e.target.value.isMonster)
			{
				e.target.value.isInCombatMode = true;
			}
		}
	}
	
	protected override bool Filter(CombatEntity entity)
	{
		// Rechecks the trigger's conditions, since collected entities may have lost a component or
		// hit flag before this runs.
		return entity.hasSource && entity.hasTarget && (entity.isAttackHit ||entity.isSpellHit || entity.isProjectileHit || entity.isDashAttackHit);
	}

	protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context) =>
		context.CreateCollector(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.Target).AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.ProjectileHit, CombatMatcher.DashAttackHit));
}
