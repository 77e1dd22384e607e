/*
 * Debug tool that switches the follow camera between its normal view and a tilted, zoomed-out
 * minimap view, and toggles a water object and a screen overlay, from on-screen buttons or the M
 * key. DoZoom flips the zoomedOut flag, tweens the camera through ZoomOut or ZoomIn, and pushes or
 * pops the Minimap input state so each zoom-out is paired with one pop. ZoomOut caches the
 * camera's field of view and rotation, and ZoomIn tweens back to them before re-enabling
 * ProCamera2D.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;

public class MinimapTest : MonoBehaviour
{
    public GameObject waterMobile;
    public UnityStandardAssets.ImageEffects.ScreenOverlay screenOverlay;

    public float zoomedOutPositionZ = -34f;
    public float zoomedOutRotationX = -33f;
    public float zoomedOutOffsetY = -22f;
    public float zoomedInPositionZ = -3.5f;
    public float zoomDuration = 0.75f;

    public Ease zoomOutEase = Ease.OutCubic;
    public Ease zoomInEase = Ease.OutCubic;
    public Ease zoomOutRotationEase = Ease.OutCubic;
    public Ease zoomInRotationEase = Ease.OutCubic;

    private bool zoomedOut;
    private Vector3 cachedRotation;
    private float cachedFieldOfView;

    public void OnGUI()
    {
        // A 120-pixel-wide column at the top-right corner, spanning the full screen height and
        // holding three 120 by 80 buttons.
        GUILayout.BeginArea(GUIHelpers.AlignRect(120, Screen.height, GUIHelpers.Alignment.TOPRIGHT));
        GUILayout.BeginVertical();

        if (GUILayout.Button("Toggle Minimap", GUILayout.Width(120), GUILayout.Height(80)))
        {
            DoZoom();
        }

        if (GUILayout.Button("Toggle Water", GUILayout.Width(120), GUILayout.Height(80)))
        {
            DoToggleWater();
        }

        if (GUILayout.Button("Toggle Overlay", GUILayout.Width(120), GUILayout.Height(80)))
        {
            DoToggleOverlay();
        }

        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            DoZoom();
        }
    }

    private void DoZoom()
    {
        if (zoomedOut)
        {
            ZoomIn();
            zoomedOut = false;

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.Minimap);
        }
        else
        {
            ZoomOut();
            zoomedOut = true;

            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.Minimap);
        }
    }

    private void DoToggleWater()
    {
        if (waterMobile != null)
        {
            // The new state is the opposite of activeInHierarchy, so the object is switched on
            // whenever it is not currently active in the hierarchy.
            waterMobile.gameObject.SetActive(!waterMobile.gameObject.activeInHierarchy);
        }
    }

    private void DoToggleOverlay()
    {
        if (screenOverlay != null)
        {
            screenOverlay.enabled = !screenOverlay.enabled;
        }
    }

    private void ZoomOut()
    {
        // The follow camera is disabled first so it does not fight the tweens; ZoomIn turns it
        // back on only when the move tween completes.
        // The follow camera is still off while a zoom-in runs; that zoom-in is stopped so its
        // completion cannot turn the follow camera back on while zoomed out.
        bool interrupted = !ProCamera2D.Instance.enabled;
        ProCamera2D.Instance.enabled = false;
        Transform cameraTransform = ProCamera2D.Instance.GameCamera.transform;
        if (interrupted)
        {
            cameraTransform.DOKill();
            ProCamera2D.Instance.GameCamera.DOKill();
        }
        // Example: a midpoint y of 5 with the default offset of -22 gives y = -17 at z = -34,
        // while the field of view tweens to 30 and the camera pitches to -33 degrees.
        Vector3 worldPosition = ProCamera2D.Instance.TargetsMidPoint;
        worldPosition.y += zoomedOutOffsetY;
        worldPosition.z = zoomedOutPositionZ;
        cameraTransform.DOLocalMove(worldPosition, zoomDuration).SetEase(zoomOutEase);
        // Caching is skipped when interrupted, so the values saved before the first zoom-out are
        // kept rather than mid-tween values from the stopped zoom-in.
        if (!interrupted)
        {
            cachedFieldOfView = ProCamera2D.Instance.GameCamera.fieldOfView;
        }
        ProCamera2D.Instance.GameCamera.DOFieldOfView(30f, zoomDuration).SetEase(zoomOutEase);
        if (!interrupted)
        {
            cachedRotation = cameraTransform.rotation.eulerAngles;
        }
        cameraTransform.DOLocalRotate(new Vector3(zoomedOutRotationX, 0, 0), zoomDuration).
            SetEase(zoomOutRotationEase);
    }

    private void ZoomIn()
    {
        Transform cameraTransform = ProCamera2D.Instance.GameCamera.transform;
        Vector3 worldPosition = ProCamera2D.Instance.TargetsMidPoint;
        // Uses ProCamera2D's own vertical offset rather than zoomedOutOffsetY, with z = -3.5 by
        // default.
        worldPosition.y += ProCamera2D.Instance.OffsetY;
        worldPosition.z = zoomedInPositionZ;
        // Only this move tween re-enables ProCamera2D; the field of view and rotation tweens use
        // the same duration.
        cameraTransform.DOLocalMove(worldPosition, zoomDuration).
            SetEase(zoomInEase).
            OnComplete(() =>
        {
            ProCamera2D.Instance.enabled = true;
        });
        ProCamera2D.Instance.GameCamera.DOFieldOfView(cachedFieldOfView, zoomDuration).SetEase(zoomInEase);
        cameraTransform.DOLocalRotate(cachedRotation, zoomDuration).SetEase(zoomInRotationEase);
    }
}
