/*
 * Base class whose three callbacks receive 2D trigger enter, stay and exit events.
 */
using UnityEngine;

public abstract class ActivationResponder : MonoBehaviour
{
    public abstract void OnEnter(Collider2D other);
    public abstract void OnStay(Collider2D other);
    public abstract void OnExit(Collider2D other);
}
