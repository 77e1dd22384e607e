/*
 * Shows and hides a group of child sprites and 2D colliders, either instantly or with a DOTween
 * fade sequence, and sets world-layer sorting order from the y position. Awake caches the
 * renderers, makes them transparent and deactivates the object, so it stays hidden until Show. One
 * sequence field is shared: starting a new Show or Hide kills the running sequence. The sequence's
 * final callback clears the field, and for Hide also deactivates the object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using CatQuest;

public class QuestObject : MonoBehaviour
{
    SpriteRenderer[] _renderers;
    Collider2D[] _colliders;
    Sequence seq;

    /// <summary>
    /// Built on first use when Awake has not run yet, as happens when Show or Hide reaches an
    /// object that was never active.
    /// </summary>
    SpriteRenderer[] renderers {
        get {
            if (_renderers == null) {
                InitializeRenderers();
            }
            return _renderers;
        }
    }

    Collider2D[] colliders {
        get {
            if (_colliders == null) {
                // Includes inactive children, so colliders on disabled parts are toggled too.
                _colliders = GetComponentsInChildren<Collider2D>(true);
            }
            return _colliders;
        }
    }

    void Awake()
    {
        InitializeRenderers();
        gameObject.SetActive(false);
    }

    void InitializeRenderers()
    {
        _renderers = GetComponentsInChildren<SpriteRenderer>(true);
        for (int i = 0; i < _renderers.Length; ++i)
        {
            var r = _renderers[i];
            // Kills any running tween before forcing alpha, so an in-flight fade cannot override
            // the value.
            r.DOKill();
            r.SetAlpha(0);
            if (r.sortingLayerID == Constants.SortingLayer.World)
            {
                r.sortingOrder = Formula.GetSortingOrder(r.transform.position.y);
            }
        }

        var sortingGroups = GetComponentsInChildren<SortingGroup>(true);
        foreach (var group in sortingGroups)
        {
            if (group.sortingLayerID == Constants.SortingLayer.World)
            {
                group.sortingOrder = Formula.GetSortingOrder(group.transform.position.y);
            }
        }
    }

    public void Show(int ticks, float interval, System.Action callback = null)
    {
        gameObject.SetActive(true);

        for(int i = 0; i < renderers.Length; i++)
        {
            renderers[i].DOKill();
            renderers[i].SetAlpha(0);
        }

        for(int i = 0; i < colliders.Length; i++)
            colliders[i].enabled = true;

        if(seq != null)
        {
            seq.Kill();
            seq = null;
        }

        seq = DOTween.Sequence();
        // Odd ticks fade to full alpha and even ticks to zero, each over interval: ticks 3 gives
        // 1, 0, 1 and ends visible.
        for(int i = 1; i <= ticks; i++)
        {
            float alpha = (float)(i % 2);
            for(int r = 0; r < renderers.Length; r++)
                seq.Join(renderers[r].DOFade(alpha, interval));

            seq.AppendInterval(interval);
        }

        seq.AppendCallback(() => {
            if(callback != null)
                callback();
            // Clearing the field on completion lets the next Show or Hide see no sequence to kill.
            seq = null;
        });
    }

    public void Hide(int ticks, float interval, System.Action callback = null)
    {
        for(int i = 0; i < renderers.Length; i++)
        {
            renderers[i].DOKill();
            renderers[i].SetAlpha(1);
        }

        // Colliders turn off at the start of the fade, while the object stays active until the
        // sequence's final callback.
        for(int i = 0; i < colliders.Length; i++)
            colliders[i].enabled = false;

        if(seq != null)
        {
            seq.Kill();
            seq = null;
        }

        seq = DOTween.Sequence();

        for(int i = 1; i <= ticks; i++)
        {
            // Inverse of Show's pattern: ticks 3 gives 0, 1, 0, and the callback then deactivates
            // the object whatever the last alpha was.
            float alpha = (float)(1 - i % 2);
            for(int r = 0; r < renderers.Length; r++)
                seq.Join(renderers[r].DOFade(alpha, interval));

            seq.AppendInterval(interval);
        }

        seq.AppendCallback(() => {
            if(callback != null)
                callback();
            gameObject.SetActive(false);
            seq = null;
        });
    }

    public void Show()
    {
        gameObject.SetActive(true);

        for(int i = 0; i < renderers.Length; i++)
        {
            renderers[i].DOKill();
            renderers[i].SetAlpha(1);
        }

        for(int i = 0; i < colliders.Length; i++)
            colliders[i].enabled = true;
    }

    public void Hide()
    {
        for(int i = 0; i < renderers.Length; i++)
        {
            renderers[i].DOKill();
            renderers[i].SetAlpha(0);
        }

        for(int i = 0; i < colliders.Length; i++)
            colliders[i].enabled = false;

        gameObject.SetActive(false);
    }
    
    public void UpdateSortingOrder(float positionY)
    {
        UpdateSortingOrder(positionY, 0);
    }

    /// <summary>
    /// Only world-layer renderers and sorting groups take the order computed from positionY plus
    /// offset; sorting groups are looked up again on every call.
    /// </summary>
    public void UpdateSortingOrder(float positionY, int offset)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            var r = renderers[i];
            if (r.sortingLayerID == Constants.SortingLayer.World)
            {
                r.sortingOrder = Formula.GetSortingOrder(positionY) + offset;
            }
        }

        var sortingGroups = GetComponentsInChildren<SortingGroup>(true);
        foreach (var group in sortingGroups) 
        {
            if (group.sortingLayerID == Constants.SortingLayer.World)
            {
                group.sortingOrder = Formula.GetSortingOrder(positionY) + offset;
            }
        }
    }
}
