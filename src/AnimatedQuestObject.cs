/*
 * Gets a hidden group of sprites ready, plays one of its animation clips on request, and runs
 * callbacks when the clip ends. Awake sets a height-based sort order on the world-layer sprites
 * and sorting groups, then hides the object. PlayAnimation shows the object, queues the callback
 * on the relay and starts the clip. OnAnimationEnd runs the queued callbacks, clears them and
 * hides the object again.
 */
using System;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.Rendering;
using CatQuest;

[RequireComponent(typeof(UnityEngine.Animation))]
public class AnimatedQuestObject : MonoBehaviour
{
    Relay relay = new Relay();
    SpriteRenderer[] renderers;
    public new Animation animation;

    void Awake()
    {
        renderers = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            var spriteRenderer = renderers[i];
            // Only sprites on the world sorting layer get an order computed from their Y position.
            // Sprites on other layers keep the order they were given.
            if (spriteRenderer.sortingLayerID == Constants.SortingLayer.World)
            {
                spriteRenderer.sortingOrder = Formula.GetSortingOrder(spriteRenderer.transform.position.y);
            }
        }

        var sortingGroups = GetComponentsInChildren<SortingGroup>(true);
        foreach (SortingGroup sortingGroup in sortingGroups)
        {
            if (sortingGroup.sortingLayerID == Constants.SortingLayer.World)
            {
                sortingGroup.sortingOrder = Formula.GetSortingOrder(sortingGroup.transform.position.y);
            }
        }

        // The object is hidden only after sorting, so the sort uses the positions the children
        // have at load.
        gameObject.SetActive(false);
    }

    // Does the following:
    // - END: Completely hide visuals upon end of animation
    public void PlayAnimation(string animationName, Action callback)
    {
        gameObject.SetActive(true);
        // Callbacks pile up until OnAnimationEnd runs. Two PlayAnimation calls before the clip
        // ends make both callbacks fire together.
        relay.AddListener(callback);
        animation.Play(animationName);
    }

    void OnAnimationEnd()
    {
        relay.Dispatch();
        // Clearing right after the dispatch makes each callback fire only once.
        relay.RemoveAll(true);
        gameObject.SetActive(false);
    }
}
