/*
 * Handles a unit's death animation: on entering, it flattens the facing to left or right, stops
 * movement, and sets flags that block moving, attacking, rolling, being hit, swapping, teleporting
 * and targeting. Once the state has played through, non-giant units get a flag marking that the
 * animation ended.
 */
using UnityEngine;
using Entitas.Unity;

public class UnitDieAnimatorStateBehaviour : StateMachineBehaviour
{

    /// <summary>
    /// The set of actions blocked while dying; OnStateEnter sets the same set together with
    /// DieAnimStarted.
    /// </summary>
    public const UnitFlags animStateFlags = UnitFlags.CannotMove | UnitFlags.CannotAttack | UnitFlags.CannotRoll | UnitFlags.CannotGetHit | UnitFlags.CannotSwap | UnitFlags.CannotTeleport | UnitFlags.CannotBeTargeted;

    private bool animEnded;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameEntity source = animator.GetComponentInParent<Unit>().entity;
        // face towards the front only.
        Vector2 f = source.facing.value;
        // Dropping y keeps only the horizontal side. Example: (0.6, 0.8) becomes (1, 0); a purely
        // vertical facing becomes a zero vector.
        f.y = 0;
        source.facing.value = f.normalized;

        source.isMovable = false;
        source.isMoving = false;
        source.ReplaceUnitFlags(Utils.SetUnitFlag(source.unitFlags.value, UnitFlags.DieAnimStarted | UnitFlags.CannotMove | UnitFlags.CannotAttack | UnitFlags.CannotRoll | UnitFlags.CannotGetHit | UnitFlags.CannotSwap | UnitFlags.CannotTeleport | UnitFlags.CannotBeTargeted));

        // Reset on each enter so the end check below fires only once per death.
        animEnded = false;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (!animEnded && stateInfo.normalizedTime >= 1)
        {
            animEnded = true;
            GameEntity source = animator.GetComponentInParent<Unit>().entity;
            // Giants never get DieAnimEnded from this behaviour.
            if (!source.unit.data.isGiant)
            {
                source.ReplaceUnitFlags(Utils.SetUnitFlag(source.unitFlags.value, UnitFlags.DieAnimEnded));
            }
        }
    }
}
