/*
 * Tints units that enter a trigger linked to a parent trigger and removes the tint when they
 * leave. OnAwake copies the parent's key requirement and filter type and registers cached enter
 * and exit delegates. Portal or interactable parents also skip units flagged against triggering
 * portals. When the key is obtained or removed, players already inside are tinted or untinted.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class TintTrigger : GameTrigger {
    public Color tintColor;
    public float applyDuration;
    public float removeDuration;
    public GameTrigger parentTrigger;

    bool parentIsPortalOrInteractable;

    Action<GameEntity> _triggerEnterDelegate;
    /// <summary>
    /// Created on first use and cached, so every access returns the same delegate instance.
    /// </summary>
    Action<GameEntity> TriggerEnterDelegate
    {
        get
        {
            if (_triggerEnterDelegate == null)
                _triggerEnterDelegate = TintTrigger_OnTriggerEnter;

            return _triggerEnterDelegate;
        }
    }

    Action<GameEntity> _triggerExitDelegate;
    Action<GameEntity> TriggerExitDelegate
    {
        get
        {
            if (_triggerExitDelegate == null)
                _triggerExitDelegate = TintTrigger_OnTriggerExit;

            return _triggerExitDelegate;
        }
    }

    public override void OnAwake() {

        collider.gameObject.layer = Constants.Layer.Trigger;
        requiredKey = parentTrigger.requiredKey;
        filterType = parentTrigger.filterType;

        OnTriggerEnter.AddListener(TriggerEnterDelegate);
        OnTriggerExit.AddListener(TriggerExitDelegate);

        // as yields null on a type mismatch, so this is true only when the parent is a
        // PortalTrigger or an Interactable.
        parentIsPortalOrInteractable = parentTrigger as PortalTrigger != null
                                       || parentTrigger as Interactable != null;

    }

    private void OnDestroy()
    {
        OnTriggerEnter.RemoveAll(true);
        OnTriggerExit.RemoveAll(true);
    }

    void TintTrigger_OnTriggerEnter(GameEntity obj)
    {
        var entity = obj as GameEntity;

        if (parentIsPortalOrInteractable
            && entity.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
            return;

        // Without the parent's key the tint is withheld; OnObtained applies it later to players
        // still inside.
        if (requiredKey != null && !Contexts.sharedInstance.gameState.PlayerHasKey(requiredKey))
            return;

        entity.unitViewController.value.model.tinter.ApplyTint(tintColor, applyDuration, Ease.Linear);
    }

    void TintTrigger_OnTriggerExit(GameEntity obj)
    {
        // Exit runs no key or portal check, so units that were never tinted still receive a
        // removal call.
        obj.unitViewController.value.model.tinter.RemoveTint(tintColor, removeDuration, Ease.Linear);
    }

    public override void OnObtained(GameStateEntity entity)
    {
        // Only player-controlled units are tinted here, while entry tints any unit that passes the
        // filter.
        foreach (var e in triggeringEntities)
        {
            if (e.isPlayerControlled)
            {
                if (parentIsPortalOrInteractable
                    && e.unitFlags.value.HasUnitFlag(UnitFlags.CannotTriggerPortal))
                    continue;

                e.unitViewController.value.model.tinter.ApplyTint(tintColor, applyDuration, Ease.Linear);
            }
        }
    }

    public override void OnObtainedRemoved(GameStateEntity entity)
    {
        foreach (var e in triggeringEntities)
        {
            if (e.isPlayerControlled)
            {
                e.unitViewController.value.model.tinter.RemoveTint(tintColor, removeDuration, Ease.Linear);
            }
        }
    }
}
