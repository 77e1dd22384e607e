/*
 * Cancels the player's move target when its body runs head-on into something. This happens only
 * while isActive is set, and only if the first contact's normal lies within 45 degrees of the
 * relative velocity.
 */
using UnityEngine;

public class PlayerCollider : MonoBehaviour
{
#pragma warning disable
    public bool isActive;

    ContactPoint2D[] contacts = new ContactPoint2D[1];

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!isActive) return;

        var numContacts = Physics2D.GetContacts(collision.otherCollider, contacts);
        if (numContacts > 0 && Vector2.Angle(collision.relativeVelocity, contacts[0].normal) < 45f)
        {
            if (Contexts.sharedInstance.input.hasInputMoveTarget)
            {
                // Moving the target onto the current position before removing it leaves it where
                // the player stood. On first contact, player 0's moving flag is also cleared;
                // staying in contact only drops the target.
                Contexts.sharedInstance.input.inputMoveTarget.value.position = transform.position;
                Contexts.sharedInstance.input.RemoveInputMoveTarget();
            }

            Contexts.sharedInstance.game.GetEntityWithPlayerId(0).isMoving = false;
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        if (!isActive) return;

        var numContacts = Physics2D.GetContacts(collision.otherCollider, contacts);
        if (numContacts > 0 && Vector2.Angle(collision.relativeVelocity, contacts[0].normal) < 45f && Contexts.sharedInstance.input.hasInputMoveTarget)
        {
            Contexts.sharedInstance.input.inputMoveTarget.value.position = transform.position;
            Contexts.sharedInstance.input.RemoveInputMoveTarget();
        }
    }
#pragma warning restore
}
