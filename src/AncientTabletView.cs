/*
 * Wraps a QuestObject glow: it sorts the glow by the object's y position, shows it, and hides it
 * over a given duration.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class AncientTabletView : MonoBehaviour
{
    [SerializeField]
    private QuestObject glow;

    public void UpdateView()
    {
        glow.UpdateSortingOrder(transform.position.y);
    }
    
    public void Show()
    {
        glow.Show();
    }

    public void Hide(float t)
    {
        glow.Hide(1, t);
    }
}
