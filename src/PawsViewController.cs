/*
 * Shows or hides a pair of paw animations by changing the group's alpha rather than deactivating
 * objects. Show makes the group visible, punch-scales each paw and starts both animations; Hide
 * makes the group invisible and ends them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class PawsViewController : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private StaticAnimation leftPawAnimation;
    [SerializeField]
    private StaticAnimation rightPawAnimation;

    private static Vector3 punchScale = new Vector3(1.1f, 1.1f, 1.1f);

    public void Show()
    {
        canvasGroup.alpha = 1;
        // Punches over 0.2 s with vibrato 10 on unscaled time, so it still plays while the game is
        // paused.
        leftPawAnimation.transform.DOPunchScale(punchScale, 0.2f, 10).SetUpdate(true);
        rightPawAnimation.transform.DOPunchScale(punchScale, 0.2f, 10).SetUpdate(true);
        leftPawAnimation.StartAnimation();
        rightPawAnimation.StartAnimation();
    }

    public void Hide()
    {
        // Only alpha changes here; the paw objects stay active.
        canvasGroup.alpha = 0;
        leftPawAnimation.EndAnimation();
        rightPawAnimation.EndAnimation();
    }
}
