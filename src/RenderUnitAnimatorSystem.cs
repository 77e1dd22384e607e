/*
 * Every frame, drives animator parameters and model orientation for each active unit whose view
 * has a model. These cover running, facing back, horizontal flip, roll versus attack, player
 * dash-attack, and move and attack speed multipliers. It also turns collision between the two
 * player cats' circle colliders on or off depending on rolling. The wasFacingRight value stored on
 * each entity is read back on the next frame when facing has no horizontal part.
 */
using Entitas;
using UnityEngine;
using CatQuest;

public sealed class RenderUnitAnimatorSystem : IExecuteSystem
{
    public RenderUnitAnimatorSystem(Contexts contexts)
    {
        context = contexts.game;
        // The config is read once at construction and reused every frame.
        gameConfig = contexts.config.gameConfig.value;
        units = context.GetGroup(GameMatcher.AllOf(GameMatcher.UnitViewController,
                                                   GameMatcher.Active));
    }

    public void Execute()
    {
        foreach (var e in units)
        {
            var view = e.unitViewController.value;

            if (view.model == null)
                continue;

            view.SetAnimatorBool(Constants.AnimatorHash.IsRunningParam, e.isMoving || e.isRolling);

            bool cannotTurn = Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotTurn);

            var animatorFacing = (Vector2)e.facing.value;
            // Facing with y above 0.075 counts as facing back: (0.3, 0.1) faces back and (0.3,
            // 0.05) does not. Units that cannot turn never face back.
            bool shouldFaceBack = !cannotTurn && animatorFacing.y > 0.075f;
            view.SetAnimatorFloat(Constants.AnimatorHash.IsFacingBackParam, shouldFaceBack ? 1.0f : 0.0f);

            // Units that cannot turn always count as facing right. An x of roughly zero keeps last
            // frame's side, so moving straight up or down does not flip the model.
            bool facingRight = cannotTurn || ((Mathf.Approximately(animatorFacing.x, 0.0f)) ? e.wasFacingRight : animatorFacing.x > 0.0f);
            var localScale = view.model.transform.localScale;

            // Only the sign of scale.x changes and its size is kept: positive for right, negative
            // for left.
            if (facingRight)
            {
                if (localScale.x < 0.0f)
                    localScale.x *= -1.0f;
            }
            else
            {
                if (localScale.x > 0.0f)
                    localScale.x *= -1.0f;
            }

            // Facing back inverts the flip again; for example, facing right while facing back
            // leaves x negative.
            if (shouldFaceBack)
            {
                localScale.x *= -1.0f;
            }

            view.model.transform.localScale = localScale;

            e.wasFacingRight = facingRight;

            bool shouldAttack = e.hasAttackCommand && !Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotAttack) && !Utils.HasUnitConstraint(e.unit.data.unitConstraints, UnitConstraints.CannotAttack);
            // A roll is not requested again while already rolling, and the attack bool is cleared
            // whenever a roll is set, so roll wins over attack.
            bool shouldRoll = e.hasRollCommand && !Utils.HasUnitFlag(e.unitFlags.value, UnitFlags.CannotRoll) && !e.isRolling;
            view.SetAnimatorBool(Constants.AnimatorHash.IsRollingParam, shouldRoll);
            view.SetAnimatorBool(Constants.AnimatorHash.IsAttackingParam, shouldAttack && !shouldRoll);

            if (e.isPlayerControlled)
            {
                var paState = Contexts.sharedInstance.gameState;
                bool royalArtsDashSlash = e.isPlayerControlled && 
                                          paState.royalArtsFlags.value.HasFlag(RoyalArtsFlags.DashSlash) &&
                                          !e.unitFlags.value.HasFlag(UnitFlags.CannotDashAttack);

                view.SetAnimatorBool(Constants.AnimatorHash.CanDashAttackParam, royalArtsDashSlash);

                var speedMultiplier = Formula.GetMoveSpeedMultiplierPlayer(
                    e.moveSpeed.value,
                    e.stats.moveSpeed.baseValue,
                    e.stats.moveSpeed.Value,
                    gameConfig.sprintAnimationMultiplierMax
                );
                // While rolling, the player's multiplier is capped at 1, so a sprint value such as
                // 1.4 becomes 1 and does not speed up the roll animation.
                speedMultiplier = e.isRolling ? Mathf.Min(1f, speedMultiplier) : speedMultiplier;

                view.SetAnimatorFloat(Constants.AnimatorHash.MoveSpeedMultiplierParam, speedMultiplier);
            }
            else
            {
                // Units that are not player controlled get a multiplier computed only from their
                // move speed stat.
                view.SetAnimatorFloat(Constants.AnimatorHash.MoveSpeedMultiplierParam, Formula.GetMoveSpeedMultiplier(e.stats.moveSpeed));
            }

            view.SetAnimatorFloat(Constants.AnimatorHash.AttackSpeedMultiplierParam, Formula.GetAttackSpeedMultiplier(e.stats.attackSpeed.Value, e.stats.increasedAttackSpeed.Value));

            // Ignore collisions
            if (e.hasPlayerId && e.playerId.value == 0)
            {
                // Collision between the cats is ignored only while this cat is rolling. Each cat
                // sets the pair with its own rolling state, so the cat handled later in the loop
                // decides the final setting. This cat must also have a rigidbody with a circle
                // collider.
                var cat2Entity = context.GetEntityWithPlayerId(1);
                if (cat2Entity.hasRigidbody2D)
                    Physics2D.IgnoreCollision(e.rigidbody2D.value.GetComponent<CircleCollider2D>(), cat2Entity.rigidbody2D.value.GetComponent<CircleCollider2D>(), e.isRolling);
            }
            if (e.hasPlayerId && e.playerId.value == 1)
            {
                var cat1Entity = context.GetEntityWithPlayerId(0);
                if (cat1Entity.hasRigidbody2D)
                    Physics2D.IgnoreCollision(e.rigidbody2D.value.GetComponent<CircleCollider2D>(), cat1Entity.rigidbody2D.value.GetComponent<CircleCollider2D>(), e.isRolling);
            }
        }
    }

    private readonly GameContext context;
    private  GameConfigData    gameConfig;
    private readonly IGroup<GameEntity> units;
}
