/*
 * Exposes an arrow transform and a sorting group for other code to set; its pool hooks do nothing.
 */
using UnityEngine;
using Gardaro.Core;

public class WorldUIQuestObjectiveViewController : PoolableMonoBehaviour
{
    public Transform arrowTransform;
    public UnityEngine.Rendering.SortingGroup sortingGroup;

    protected internal override void OnCreateInstance()
    {
    }

    protected internal override void OnGetInstance()
    {

    }

    protected internal override void OnReturnInstance()
    {

    }
}
