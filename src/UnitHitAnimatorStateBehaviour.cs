/*
 * While a unit is in its hit animation, its movement speed is slowed for as long as it keeps
 * moving.
 */
using Rewired;
using UnityEngine;
using Entitas.Unity;
using CatQuest.Data;

public class UnitHitAnimatorStateBehaviour : StateMachineBehaviour
{
    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        /////////////curtailing movement during hit
        if (source.isMoving)
        {
            // Recomputed from the base speed on every update, e.g. 4 becomes 1, so it does not
            // compound across frames.
            source.moveSpeed.value = source.unit.data.moveSpeed * 0.25f;
        }
    }
}
