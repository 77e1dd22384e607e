/*
 * Places an on-screen marker that points at a world target, either a fixed position or a moving
 * Transform. When the target is visible, the marker sits over it; when it is not, the line from
 * the screen centre to the target is cut against the screen's edges on the z = 0 plane, and the
 * marker is clamped to a shrunk border with its arrow rotated toward the target. Visibility comes
 * from two flags: internalOn, set by TurnOn, and a global state that can only hide it. Pool
 * callbacks activate the object and create the GUI entity tied to it, then destroy that entity on
 * return.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using DG.Tweening;

public class TargetTrackerViewController : PoolableMonoBehaviour
{
    public Transform rotatingElement;
    public Image backgroundImage;
    public Image middlegroundImage;
    public Image rotationCenterImage;
    public Image rotationChildImage;

    public CanvasGroup canvasGroup;

    public float trackerOffset;
    public float miniMapOffset;

    [SerializeField]
    private StaticAnimation arrowAnimator, trackerAnimator;

    /// <summary>
    /// The tracker's own wish to be shown, kept separate from currentOnState so a global hide can
    /// be lifted later.
    /// </summary>
    public bool internalOn { get; private set; }

    private bool currentOnState = false;

    /// <summary>
    /// Previous frame's visibility, used to detect when the target crosses the screen edge.
    /// </summary>
    private bool wasInViewport = false;

    private bool hideInView = false;

    private bool isRotating = false;

    public Vector3 targetPos;

    private RectTransform rectTransform;

    public Transform movingTarget;

    private GUIEntity trackerEntity;

    public TrackerType type;

    public enum TrackerType
    {
        PlayerCat,
        PlayerDog,
        Objective,
    }

    /// <summary>
    /// Clears movingTarget so OnUpdate keeps the fixed position instead of overwriting it.
    /// </summary>
    public void InitializeWithTargetPosition(TrackerType trackerType, Vector3 pos, float yOffset = 0, bool hideInView = false)
    {
        this.targetPos = pos;
        this.movingTarget = null;
        this.type = trackerType;
        InitializeView();

        this.trackerOffset = yOffset;

        this.hideInView = hideInView;

        transform.SetParent(Contexts.sharedInstance.gUI.gUIBase.value.questArrowAnchor,false);
    }

    public void InitializeWithMovingTarget(TrackerType trackerType, Transform target, float yOffset = 0, bool hideInView = false)
    {
        movingTarget = target;
        type = trackerType;
        InitializeView();

        this.trackerOffset = yOffset;

        this.hideInView = hideInView;
        
        transform.SetParent(Contexts.sharedInstance.gUI.gUIBase.value.questArrowAnchor,false);
    }

    /// <summary>
    /// Objectives show only the centre image with the arrow animation; player trackers show the
    /// framed icon with the tracker animation instead.
    /// </summary>
    private void InitializeView()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
            
        if (type == TrackerType.Objective)
        {
            backgroundImage.enabled = false;
            middlegroundImage.enabled = false;
            rotationChildImage.enabled = false;
            
            rotationCenterImage.enabled = true;
            
            arrowAnimator.StartAnimation();
            trackerAnimator.EndAnimation();
        }
        else
        {
            backgroundImage.enabled = true;
            middlegroundImage.enabled = true;
            rotationChildImage.enabled = true;
            
            rotationCenterImage.enabled = false;
            
            arrowAnimator.EndAnimation();
            trackerAnimator.StartAnimation();

            if (type == TrackerType.PlayerCat)
            {
                middlegroundImage.sprite = Contexts.sharedInstance.gUI.gUIBase.value.catEquipIcon;
            }
            else if(type ==TrackerType.PlayerDog)
            {
                middlegroundImage.sprite = Contexts.sharedInstance.gUI.gUIBase.value.dogEquipIcon;
            }
        }   // else
    }   // InitializeView()

    /// <summary>
    /// The global state can only hide: the result is on and internalOn together, so a tracker
    /// turned off by TurnOn stays off.
    /// </summary>
    public void UpdateWithGlobalState(bool on)
    {
        var target = on ? internalOn : on;
        if (currentOnState == target)
        {
            return;
        }
        
        currentOnState = target;
        OnAnimation(target);
    }
    
    public void TurnOn(bool on)
    {
        // internalOn is stored even when the visible state is unchanged and the method returns
        // early.
        this.internalOn = on;
        if (on == currentOnState)
        {
            return;
        }

        currentOnState = on;
        
        OnAnimation(on);
        
        if (on)
        {
            if (type == TrackerType.Objective)
            {
                arrowAnimator.StartAnimation();
            }
            else
            {
                trackerAnimator.StartAnimation();
            }
        }
        else
        {
            arrowAnimator.EndAnimation();
            trackerAnimator.EndAnimation();
        }
    }

    private void OnAnimation(bool on)
    {
        // Kills the previous fade so rapid toggles do not fight; 0.5 s fades run regardless of
        // time scale.
        canvasGroup.DOKill();
        if (on)
        {
            canvasGroup.DOFade(1, 0.5f).SetUpdate(true);
        }
        else
        {
            canvasGroup.DOFade(0, 0.5f).SetUpdate(true);
        }
    }


    /* The following fields are cached only once */
    Plane plane = new Plane(Vector3.right, Vector3.up, Vector3.zero);

    Vector2[] vecs = new Vector2[4]
    {
        new Vector2(0, 0),
        new Vector2(Screen.width, 0),
        new Vector2(Screen.width, Screen.height),
        new Vector2(0, Screen.height)
    };

    Vector3[] points = new Vector3[4];
    
    public void OnUpdate()
    {
        // Visibility is reapplied every frame; hideInView may turn the object off again below.
        gameObject.SetActive(this.currentOnState);
        
        if (movingTarget != null) 
            targetPos = movingTarget.position;
        
        Vector2 canvasSize = (Contexts.sharedInstance.gUI.gUIBase.value.mainCanvas.transform as RectTransform).rect.size;
        // For example, trackerOffset 54 on a 1080-high canvas gives 0.05; a 108-high marker gives
        // offsetBottomPercent 0.05, so maxY is 0.9.
        float offsetTopPercent = trackerOffset / canvasSize.y;
        float offsetBottomPercent = rectTransform.rect.height / 2 / canvasSize.y; /* assuming pivot is in the middle */
        
        float minX = 0 + offsetTopPercent;
        float maxY = 1 - offsetTopPercent - offsetBottomPercent;
        
        Vector3 viewportPoint = ProCamera2D.Instance.GameCamera.WorldToViewportPoint(targetPos);
        // The target counts as visible only inside the horizontal range, inside this vertical band
        // and outside the health HUD corners.
        bool targetInViewport = viewportPoint.x >= 0 && viewportPoint.x <= 1 && viewportPoint.y >= minX && viewportPoint.y <= maxY && PointOutOfHealthHUDDisplay(viewportPoint, maxY);
        
        miniMapOffset = trackerOffset;
        
        /* calculate outside point */
        if (!targetInViewport)
        {
            // Screen corners are reloaded each time so a changed screen size is picked up.
            vecs[0] = new Vector2(0, 0);
            vecs[1] = new Vector2(Screen.width, 0);
            vecs[2] = new Vector2(Screen.width, Screen.height);
            vecs[3] = new Vector2(0, Screen.height);

            float enter;
            Ray ray;
            for (int i = 0; i < vecs.Length; i++)
            {
                ray = ProCamera2D.Instance.GameCamera.ScreenPointToRay(vecs[i]);
                plane.Raycast(ray, out enter);
                points[i] = ray.GetPoint(enter);
            }

            ray = ProCamera2D.Instance.GameCamera.ScreenPointToRay(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
            plane.Raycast(ray, out enter);
            Vector3 villcroPoint = ray.GetPoint(enter);

            // Each edge of the visible quad is tested against the centre-to-target segment; a
            // later hit overwrites an earlier one.
            for (int i = 0; i < 4; i++)
            {
                Vector3 a = points[i];
                Vector3 b = points[(i + 1) % 4];

                Vector3 result;
                if (LineIntersectionPoint(a, b, villcroPoint, targetPos, out result))
                {
                    if (PointInLineSegment(result, villcroPoint, targetPos))
                    {
                        viewportPoint = ProCamera2D.Instance.GameCamera.WorldToViewportPoint(result);
                    }
                }
            }

            Vector3 relativeRot = targetPos - villcroPoint;

            // On the frame the target leaves the view, the arrow turns over 0.5 s; after that it
            // snaps each frame unless that turn is still running.
            if (wasInViewport)
            {
                // The arrow's rest direction is down, so rotating from (0,-1,0) toward the target
                // aims it.
                rotatingElement.DOLocalRotate(Quaternion.FromToRotation(new Vector3(0, -1f, 0), relativeRot).eulerAngles, 0.5f, RotateMode.Fast)
                    .OnStart(() =>
                    {
                        isRotating = true;
                    })
                    .OnComplete(()=>
                    {
                        isRotating = false;
                    })
                    .SetUpdate(true);
            }
            else if (!isRotating)
            {
                rotatingElement.localRotation = Quaternion.FromToRotation(new Vector3(0, -1f, 0), relativeRot);
            }
        }
        else
        {
            // On the frame the target comes back into view, the arrow eases back to its rest
            // rotation.
            if (!wasInViewport)
            {
                rotatingElement.DOLocalRotate(new Vector3(0, 0, 0), 0.5f, RotateMode.Fast).SetUpdate(true);
            }
          
            if(hideInView)
                gameObject.SetActive(false);
        }

        wasInViewport = targetInViewport;
        
        Vector2 bounds = canvasSize;
        float anchorYExtends = 1f;
        if (!targetInViewport)
        {
            // Off-screen markers stay within 85% of the canvas, and their upward limit drops to
            // 70% of the half height.
            bounds = canvasSize * 0.85f;
            anchorYExtends = 0.7f;
        }

        /* set position */
        var screenPos = new Vector2(bounds.x * (viewportPoint.x - 0.5f), bounds.y * (viewportPoint.y - 0.5f));
        
        /* Limited to the canvas size */
        screenPos.x = Mathf.Clamp(screenPos.x, bounds.x * -0.5f, bounds.x * 0.5f);
        
        // With a 1080-high canvas off screen, bounds.y is 918, so y is clamped between -459 and
        // about 321.3.
        screenPos.y = Mathf.Clamp(screenPos.y + miniMapOffset, bounds.y * -0.5f, bounds.y * 0.5f * anchorYExtends);

        rectTransform.anchoredPosition3D = screenPos;
    }

    /// <summary>
    /// Solves both segments in the XY plane: s runs along the first and t along the second, and
    /// both must be in 0 to 1. Parallel lines give a zero divisor, and the resulting infinity or
    /// NaN fails the range check. Only x and y of the result are set, so z stays 0.
    /// </summary>
    bool LineIntersectionPoint(Vector3 ps1, Vector3 pe1, Vector3 ps2, Vector3 pe2, out Vector3 intersection)
    {
        intersection = Vector3.zero;
        // Get A,B of first line - points : ps1 to pe1
        float A1 = pe1.x - ps1.x;
        float B1 = pe1.y - ps1.y;

        // Get A,B of second line - points : ps2 to pe2
        float A2 = pe2.x - ps2.x;
        float B2 = pe2.y - ps2.y;

        float t = (-B1 * (ps1.x - ps2.x) + A1 * (ps1.y - ps2.y)) / (-A2 * B1 + A1 * B2);
        float s = (A2 * (ps1.y - ps2.y) - B2 * (ps1.x - ps2.x)) / (-A2 * B1 + A1 * B2);

        if (t >= 0 && t <= 1 && s >= 0 && s <= 1)
        {
            intersection.x = ps1.x + s * A1;
            intersection.y = ps1.y + s * B1;
            return true;
        }
        return false;
    }
    
    bool PointInLineSegment(Vector3 point, Vector3 start, Vector3 end)
    {
        // Bounding-box test, enough here because the point already lies on the line through start
        // and end.
        return point.x >= Mathf.Min(start.x, end.x) && point.x <= Mathf.Max(start.x, end.x) && point.y >= Mathf.Min(start.y, end.y) && point.y <= Mathf.Max(start.y, end.y);
    }

    /// <summary>
    /// Treats the top-left region (x up to 0.2, y from 90% of topY) as covered, and the top-right
    /// one as well in two-player mode; returns false when the point falls there.
    /// </summary>
    bool PointOutOfHealthHUDDisplay(Vector3 viewportPoint, float topY)
    {
        bool pos2 = true;
        var mid = topY * 0.9f;
        bool pos1 = !(viewportPoint.x <= 0.2f && viewportPoint.y >= mid);
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            pos2 = !(viewportPoint.x >= 0.8f && viewportPoint.y >= mid);
        }

        return pos1 && pos2;
    }

    protected internal override void OnCreateInstance()
    {
        gameObject.SetActive (false);
    }

    /// <summary>
    /// Each pooled use starts turned on and gets a fresh GUI entity; OnReturnInstance destroys that
    /// entity, so it relies on this call happening first.
    /// </summary>
    protected internal override void OnGetInstance()
    {
        gameObject.SetActive(true);
        this.internalOn = true;
        trackerEntity = Contexts.sharedInstance.gUI.CreateTargetTrackerUpdateEntity(this);
    }

    protected internal override void OnReturnInstance()
    {   
        gameObject.SetActive(false);
        this.internalOn = false;
        trackerEntity.Destroy();
        trackerEntity = null;
    }
}
