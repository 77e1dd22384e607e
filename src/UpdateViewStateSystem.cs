/*
 * Reacts when an entity with a unit view controller becomes killed, revived or hit, or gets a unit
 * size. It turns these states into animator triggers, tint flashes, squash, rumble, hit sound and
 * scale tweens. Hit and unit size are consumed here: the hit flag is cleared, and unit size and
 * elemental hit are removed, so each produces one response.
 */
using System.Collections.Generic;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class UpdateViewStateSystem : ReactiveSystem<GameEntity>
{
    public UpdateViewStateSystem(Contexts contexts) : base(contexts.game)
    {
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var e in entities)
        {
            var unitViewController = e.unitViewController.value;
            var viewAnimator = unitViewController.GetAnimator();

            if (e.isPlayerControlled)
            {
                // Stale hit, die and wake triggers are reset first so an earlier, unconsumed
                // trigger cannot fire alongside the new state.
                viewAnimator.ResetTrigger(Constants.AnimatorHash.HitTrigger);
                viewAnimator.ResetTrigger(Constants.AnimatorHash.DieTrigger);
                viewAnimator.ResetTrigger(Constants.AnimatorHash.WakeTrigger);
                if (e.isKilled)
                {
                    unitViewController.model.tinter.Reset();
                    viewAnimator.SetTrigger(Constants.AnimatorHash.DieTrigger);
                }

                // Reviving jumps straight to the wake state on layer 0 at normalized time 0
                // instead of waiting for a trigger.
                if (e.isRevived)
                    viewAnimator.Play(Constants.AnimatorHash.WakeState, 0, 0);
            }

            // Monsters lose any queued attack trigger whenever one of these state changes happens.
            if (e.isMonster)
            {
                viewAnimator.ResetTrigger(Constants.AnimatorHash.AttackTrigger);
            }

            if (e.isHit)
            {
                if (e.isPlayerControlled)
                {
                    // Players always rumble and play their hit sound, but the hit animation is
                    // skipped when they are killed or flagged as unable to get hit.
                    if (!Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotGetHit) && !e.isKilled)
                        viewAnimator.SetTrigger(Constants.AnimatorHash.HitTrigger);

                    SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(e.playerId.value);
                    Contexts.sharedInstance.audio.CreateSFX(e.unit.data.onGetHitSFX);
                }

                if (e.hasElementalHit)
                {
                    // An elemental hit flashes in its element's colour and is then removed, so the
                    // colour applies to this hit only.
                    var color = Utils.GetElementalDamageColor(e.elementalHit.value);
                    unitViewController.model.tinter.Flash(color, 0.15f);
                    e.RemoveElementalHit();
                }
                else
                {
                    // Without an elemental hit, the configured monster hit colour is used for
                    // every unit, players included.
                    unitViewController.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.monsterGetHitFlashColor.color, 0.15f);
                }

                unitViewController.Squash();

                // Clearing the flag lets the next hit add it again and re-trigger this system.
                e.isHit = false;
            }

            if (e.hasUnitSize)
            {
                // Tweens over 0.25 seconds, taking x and y from the unit size and z from the unit
                // data's scale; for example, a size of 1.5 gives (1.5, 1.5, scale).
                unitViewController.model.containerTransform.DOScale(new Vector3(e.unitSize.value, e.unitSize.value, e.unit.data.scale), 0.25f).SetEase(Ease.OutSine);
                e.RemoveUnitSize();
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasUnitViewController;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.Killed.Added(),
                                       GameMatcher.Revived.Added(),
                                       GameMatcher.Hit.Added(),
                                       GameMatcher.UnitSize.Added());
    }
}
