/*
 * Relays this object's 2D trigger events to a list of responders. Awake turns the required
 * collider into a trigger so Unity raises trigger callbacks instead of collisions. Each callback
 * passes the other collider to every responder, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class ActivationTrigger : MonoBehaviour
{
    public List<ActivationResponder> responders;

    private void Awake()
    {
        // Forced at runtime, so the collider always reports overlaps even if it was set up as
        // solid.
        GetComponent<Collider2D>().isTrigger = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        foreach(var responder in responders)
        {
            responder.OnEnter(other);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        foreach (var responder in responders)
        {
            responder.OnStay(other);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        foreach (var responder in responders)
        {
            responder.OnExit(other);
        }
    }
}
