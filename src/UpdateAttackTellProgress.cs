/*
 * Every frame, moves each attack tell to its source's view position and passes the source's attack
 * animation time as its progress. A tell is destroyed, and its combat entity flagged destroyed,
 * when the source is killed or despawned, has no attack animation time, or reaches a time of 1.
 */
using Entitas;

public sealed class UpdateAttackTellProgress : IExecuteSystem
{
    public UpdateAttackTellProgress(Contexts contexts)
    {
        entities = contexts.combat.GetGroup(
            CombatMatcher.AllOf(
                CombatMatcher.Source,
                CombatMatcher.AttackTell
            ));
    }

    public void Execute()
    {
        foreach (var entity in entities)
        {
            var attackTell = entity.attackTell.value;
            var source = entity.source.value;

            if (source.isKilled || source.isDespawned)
            {
                attackTell.Destroy();
                entity.isDestroyed = true;
                continue;
            }

            if (!source.hasAttackAnimationTime)
            {
                attackTell.Destroy();
                entity.isDestroyed = true;
                continue;
            }

            var attackAnimTime = source.attackAnimationTime.value;
            // Progress updates only for times from 0 to 1; a negative time leaves the tell
            // unchanged that frame.
            if (attackAnimTime >= 0f && attackAnimTime <= 1f)
            {
                attackTell.transform.position = source.view.transform.position;
                attackTell.UpdateProgress(attackAnimTime);
            }

            // At exactly 1 the tell first shows full progress and is then torn down in the same
            // frame. Removing the time from the source also makes any other tell for that source
            // get destroyed at its next check.
            if (attackAnimTime >= 1f)
            {
                source.RemoveAttackAnimationTime();
                attackTell.Destroy();
                entity.isDestroyed = true;
            }
        }
    }

    private readonly IGroup<CombatEntity> entities;
}
