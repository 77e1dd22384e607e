/*
 * Drives the game camera through ProCamera2D and DOTween: it applies presets and shakes, fades a
 * full-screen transition canvas, sets backdrop images and switches between a normal follow view
 * and a zoomed-out minimap view. ZoomOut saves the camera rotation and position, turns off
 * ProCamera2D following and shake, tweens the camera back (and tilts it unless useCQ1Zoom is set),
 * fades in a water mask and puts the world faders into minimap mode. ZoomIn undoes these steps,
 * restoring the saved rotation and turning following back on. Its tweens use independent update,
 * so they run even when Time.timeScale is zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest.Data;

public class PC2DCameraService: MonoBehaviour, ICameraService
{
    public Image backgroundImage;
    public Image foregroundImage;

    /// <summary>
    /// Filled from the ProCamera2D singletons in Awake; several methods read ProCamera2D.Instance
    /// directly instead.
    /// </summary>
    private ProCamera2D instance;
    private ProCamera2DShake shakeInstance;
#pragma warning disable 649

	public CanvasGroup transitionCanvas;
	public Image transitionImage;
	public Image loadingIcon;

#pragma warning restore 649

	/// <summary>
	/// Run at most once per assignment: OnTransitionEnded calls it and then clears it.
	/// </summary>
	private Action callback;

#pragma warning disable 0649
    [SerializeField]
    private Image waterMask;
#pragma warning restore 0649

	/// <summary>
	/// Euler angles saved by ZoomOut and Test_ZoomOut and tweened back by ZoomIn when useCQ1Zoom is
	/// off; until one of them runs it holds the zero vector.
	/// </summary>
	private Vector3 cachedRotation;

	/// <summary>
	/// Local z distances and tilt for the two zoom states; zoomedInPositionZ is also the divisor
	/// that scales the vertical offset in the CQ1 zoom path.
	/// </summary>
	public float zoomedOutPositionZ = -34f;
	public float zoomedOutRotationX = -50f;
	public float zoomedOutOffsetY = -12f;
	public float zoomedInPositionZ = -3.5f;
	public float zoomDuration = 0.75f;
	public Ease zoomOutEase = Ease.OutSine;
	public Ease zoomInEase = Ease.OutSine;
	public Ease zoomOutRotationEase = Ease.OutSine;
	public Ease zoomInRotationEase = Ease.OutSine;

	/// <summary>
	/// Set true by ZoomOut and false by ZoomIn.
	/// </summary>
	public bool IsInMinimapMode { get; private set; }


	private Plane worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);


	private float cachedFieldOfView;

    /// <summary>
    /// When set, zooming only moves the camera, with no rotation tween, and scales OffsetY by the
    /// ratio of zoom distances instead of adding zoomedOutOffsetY.
    /// </summary>
    [SerializeField]
    private bool useCQ1Zoom;

    [SerializeField]
    private CameraPanController cameraPanController;
    
    /// <summary>
    /// The cached instances are filled here, so the other methods depend on Awake having run; the
    /// transition canvas and water mask start hidden and transparent.
    /// </summary>
    private void Awake()
	{
        instance = ProCamera2D.Instance;
		shakeInstance = ProCamera2DShake.Instance;
		transitionCanvas.gameObject.SetActive(false);
		waterMask.SetAlpha(0f);
		waterMask.enabled = false;
	}

	public void SetCameraEnabled(bool enabled)
    {
        ProCamera2D.Instance.GameCamera.enabled = enabled;
    }

    /// <summary>
    /// IsRelativeOffset is turned off before the offsets are written, so the preset values are used
    /// as absolute offsets.
    /// </summary>
    public void SetPreset(CameraPreset preset)
    {
        instance.GameCamera.transform.localEulerAngles = preset.rotation;
        instance.GameCamera.fieldOfView = (float)preset.fieldOfView;
        instance.IsRelativeOffset = false;
        instance.OffsetX = preset.offset.x;
        instance.OffsetY = preset.offset.y;
    }

    public void Shake(ShakePreset preset)
    {
        shakeInstance.Shake(preset);
    }

    public void ConstantShake(ConstantShakePreset preset)
    {
        shakeInstance.ConstantShake(preset);
    }

    public void StopConstantShake(float duration)
    {
        shakeInstance.StopConstantShaking(duration);
    }

    private bool isLoadingAnimationEnabled;

    /// <summary>
    /// The flag must be set before ShowLoadingAnimation, which reads it. The canvas fades from 0 to
    /// 1 and stays active once opaque, and done runs at full cover.
    /// </summary>
    public void TransitionExit(CameraTransitionData data, Action done, bool withLoadingAnimation = false)
    {
        StopAllCoroutines();
        transitionCanvas.gameObject.SetActive(true);
		isLoadingAnimationEnabled = withLoadingAnimation;
        ShowLoadingAnimation(data.color);
        DoFade(data.color, 0f, 1f, data.duration, done);
    }

    /// <summary>
    /// Fades from 1 to 0; when it completes, DoFade deactivates the canvas and stops the loading
    /// icon.
    /// </summary>
    public void TransitionEnter(CameraTransitionData data, Action done)
    {
        StopAllCoroutines();
		DoFade(data.color, 1f, 0f, data.duration, done);
    }

	// ------------------------------ // 
	// -------- EVENTS -------------- //
	// ------------------------------ // 

    private void OnTransitionEnded()
    {
        if (callback != null)
        {
            callback();
            callback = null;
        }
    }

	// ------------------------------ // 
	// -------- PUBLIC -------------- //
	// ------------------------------ // 

	public void SetBackgroundImage(Sprite sprite)
    {
        // A null sprite disables the Image instead of drawing it with no sprite.
        backgroundImage.sprite = sprite;
        backgroundImage.enabled = sprite != null;
    }

    public void SetForegroundImage(Sprite sprite)
    {
        foregroundImage.sprite = sprite;
        foregroundImage.enabled = sprite != null;
    }

    public void SetBackgroundColor(Color color)
	{
        ProCamera2D.Instance.GameCamera.backgroundColor = color;
	}

    /// <summary>
    /// Moves this component's own transform, not the game camera. The vertical offset is scaled by
    /// distance relative to -3.5: with distance 20 and OffsetY 1.4, y grows by -20*1.4/-3.5 = 8 and
    /// z becomes -20.
    /// </summary>
    public void Zoom(float distance = 20, float duration = 0.75f)
    {
        Vector3 position = transform.position;
        position.y += -distance * instance.OffsetY / -3.5f;
        position.z = -distance;

        transform.DOLocalMove(position, duration)
        .SetEase(Ease.InOutCubic);
	}

    public void MoveCameraInstantlyToPosition(Vector3 position)
    {
        // Adds the follow offset so the camera lands where it would sit when following this point.
        position.y += instance.OffsetY;
        instance.MoveCameraInstantlyToPosition(position);
    }

    public void ShowLetterbox(float amount, float duration)
    {
        
	}

    public void HideLetterbox(float duration)
    {
		
    }

    /// <summary>
    /// Every tween here has a duration of zero, so the zoomed-in view is restored without
    /// animation. The completion callback resets ProCamera2D movement, snaps it to the midpoint's x
    /// and y, and only then turns following back on.
    /// </summary>
    public void ZoomIn()
    {
		IsInMinimapMode = false;
        EnableShake();

        float time = 0f;
        Transform gameCamera = ProCamera2D.Instance.GameCamera.transform;

        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        var zoomedInPos = ProCamera2D.Instance.TargetsMidPoint;

        zoomedInPos.y += ProCamera2D.Instance.OffsetY;
        zoomedInPos.z = zoomedInPositionZ;

        // Stops any running ZoomOut move or rotate tween so it does not fight this one.
        gameCamera.DOKill();
        gameCamera.DOLocalMove(zoomedInPos, time)
                  .SetEase(zoomInEase)
                  .SetUpdate(isIndependentUpdate: true)
                  .OnComplete(() => 
        {
            ProCamera2D.Instance.ResetMovement();
            ProCamera2D.Instance.MoveCameraInstantlyToPosition((Vector2)zoomedInPos);
            ProCamera2D.Instance.enabled = true;
        });

		if(!useCQ1Zoom)
		{
			gameCamera.DOLocalRotate(cachedRotation, time)
			          .SetEase(zoomInRotationEase)
			          .SetUpdate(isIndependentUpdate: true);
		}

        WorldContext world = Contexts.sharedInstance.world;


        // Completing, rather than just killing, the running mask fade makes ZoomOut's completion
        // callback, which turns the water off, run before the water is turned back on below.
        waterMask.DOKill(complete: true);
        Water water = world.water.value;
        if (water != null)
        {
            water.SetActive(true);
        }

        waterMask.DOFade(0, time)
                 .SetUpdate(isIndependentUpdate: true)
                 .OnComplete(() => waterMask.enabled = false);

        // Each world fader is optional; a null value is skipped.
        SunrayFader sunRayFader = world.sunrayFader.value;
        if (sunRayFader != null)
        {
            sunRayFader.FadeIn(zoomInEase, time);
        }
        MinimapFaderManager minimapFader = world.minimapFaderManager.value;
        if (minimapFader != null)
        {
            minimapFader.FadeIn(zoomInEase, time);
        }
        CloudFaderManager cloudFader = world.cloudFaderManager.value;
        if (cloudFader != null)
        {
            cloudFader.DisableMinimapMode();
        }

        // audio
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.zoomSFX);

        // Restores the configured field of view, undoing the console change made in ZoomOut.
        ProCamera2D.Instance.GameCamera.DOFieldOfView((float) Contexts.sharedInstance.config.cameraPreset.value.fieldOfView, time)
                                       .SetUpdate(isIndependentUpdate: true);
    }

    public void ZoomOut()
    {

		// ZoomIn reads the rotation saved below; it is taken before the rotate tween starts, so it
		// holds the angle from before the zoom.
		IsInMinimapMode = true;
		Transform gameCamera = ProCamera2D.Instance.GameCamera.transform;

		cachedRotation = gameCamera.rotation.eulerAngles;

        DisableShake();
		ProCamera2DShake.Instance.StopShaking();

        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        var zoomedOutPos = ProCamera2D.Instance.TargetsMidPoint;

        // CQ1 example: with OffsetY 1.4, y grows by -34*1.4/-3.5 = 13.6. Otherwise a fixed -12 is
        // added. In both cases z becomes -34.
        if (useCQ1Zoom)
        {
            zoomedOutPos.y += zoomedOutPositionZ * ProCamera2D.Instance.OffsetY / zoomedInPositionZ;
        }
        else
        {
            zoomedOutPos.y += zoomedOutOffsetY;
        }

        zoomedOutPos.z = zoomedOutPositionZ;
        // Saved for CenterOnCharacters.
        cachedPosition = zoomedOutPos;

        // With ProCamera2D off, it no longer overrides the position the tweens set.
        ProCamera2D.Instance.enabled = false;

        gameCamera.DOKill();
        gameCamera.DOLocalMove(zoomedOutPos, zoomDuration)
                  .SetEase(zoomOutEase)
                  .SetUpdate(isIndependentUpdate: true);

		if(!useCQ1Zoom)
		{
			gameCamera.DOLocalRotate(new Vector3(zoomedOutRotationX, 0f, 0f), zoomDuration)
			          .SetEase(zoomOutRotationEase)
			          .SetUpdate(isIndependentUpdate: true);
		}
        var worldContext = Contexts.sharedInstance.world;

        waterMask.DOKill(true);
        waterMask.enabled = true;
        // The water is turned off only once the mask is fully opaque, so the switch is hidden
        // behind the mask.
        waterMask.DOFade(1f, zoomDuration)
                 .SetUpdate(isIndependentUpdate: true)
                 .OnComplete(() =>
        {
            var water = worldContext.water.value;
            if (water != null)
            {
                water.SetActive(false);    
            }
        });

        SunrayFader sunRayFader = worldContext.sunrayFader.value;
        if (sunRayFader != null)
        {
            sunRayFader.FadeOut(zoomOutEase, zoomDuration);
        }
        MinimapFaderManager minimapFader = worldContext.minimapFaderManager.value;
        if (minimapFader != null)
        {
            minimapFader.FadeOut(zoomOutEase, zoomDuration);
        }
        CloudFaderManager cloudFader = worldContext.cloudFaderManager.value;
        if (cloudFader != null)
        {
            cloudFader.EnableMinimapMode();
        }

        // audio
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.zoomSFX);
        var platform = Contexts.sharedInstance.config.platform.value;
        // Only tvOS and Switch change the field of view, to the SmallMobileDevice preset; on other
        // platforms it is left as it is.
        var isConsole = ((platform == Platform.tvOS) || (platform == Platform.Switch));
        if (isConsole)
        {
            var smallMobileFieldOfView = Contexts.sharedInstance.config.gameConfig.value
                                                                 .cameraPresets.SmallMobileDevice.fieldOfView;
            ProCamera2D.Instance.GameCamera.DOFieldOfView((float)smallMobileFieldOfView, zoomDuration)
                                           .SetUpdate(isIndependentUpdate: true);
        }
    }

    /// <summary>
    /// Snaps straight to the zoomed-out tilt with no tween; in CQ1 mode it does nothing.
    /// </summary>
    public void ZoomAdjust()
    {
        if (!useCQ1Zoom)
        {
            ProCamera2D.Instance.GameCamera.transform.localRotation = Quaternion.Euler(zoomedOutRotationX, 0, 0);
        }
    }

    public void EnablePan()
    {
        cameraPanController.EnablePan();
    }

    public void DisablePan()
    {
        cameraPanController.DisablePan();

    }

    private void DisableShake()
    {
        ProCamera2DShake.Instance.isShakeAllowed = false;
    }

    private void EnableShake()
    {
        ProCamera2DShake.Instance.isShakeAllowed = true;
    }

    /// <summary>
    /// Passed straight to the pan controller's onLimitsUpdated event, which supplies the four
    /// flags.
    /// </summary>
    public void AddPanBoundaryListener(Action<bool, bool, bool, bool> callback)
    {
        cameraPanController.onLimitsUpdated.AddListener(callback);
    }
    
    public void RemovePanBoundaryListener(Action<bool, bool, bool, bool> callback)
    {
        cameraPanController.onLimitsUpdated.RemoveListener(callback);
    }

	// ------------------------------ // 
	// -------- LOADING ICON -------- //
	// ------------------------------ // 
	public void ShowLoadingAnimation(Color bgColor)
	{
        // With the flag off, the icon is hidden and the method returns without animating.
        if (!isLoadingAnimationEnabled)
        {
            loadingIcon.gameObject.SetActive(false);
            return;
        }
		loadingIcon.gameObject.SetActive(true);
		// Killing by target keeps repeated calls from stacking pulse loops.
		DOTween.Kill(loadingIcon.transform);

        var panelSystemData = Contexts.sharedInstance.config.gameConfig.value.panelSystemData;

        // A loop count of -1 with Yoyo pulses the icon between its current scale and
        // loadingIconUpScale until it is killed.
        loadingIcon.transform.DOScale(panelSystemData.loadingIconUpScale, panelSystemData.loadingIconExpansionDuration)
	                     .SetUpdate(isIndependentUpdate: true)
	                     .SetLoops(-1, LoopType.Yoyo)
	                     .SetEase(panelSystemData.loadingIconEaseType);
	}

	public void HideLoadingAnimation()
    {
        // Does nothing unless the last TransitionExit turned the animation on; otherwise it stops
        // the pulse and resets the scale to one.
        if (!isLoadingAnimationEnabled)
        {
            return;
        }

        DOTween.Kill(loadingIcon.transform);

        loadingIcon.transform.localScale = Vector3.one;
    }
    
	// ------------------------------ // 
	// ------------------------------ // 
	// ------------------------------ // 

	private void DoFade(Color color, float from, float to, float duration, Action done)
	{
		// Killing the previous fade drops its completion callback, so an interrupted fade's done
		// never runs. The start alpha is then set explicitly, so each fade begins from a known
		// value.
		transitionCanvas.DOKill();
		transitionCanvas.alpha = from;
		transitionImage.color = color;
        transitionCanvas
            .DOFade(to, duration)
		    .SetUpdate(isIndependentUpdate:true)
		    .OnComplete(() => 
				{
					if (done != null)
					{
						done();
					}
                    // Only fades that end at 0 hide the canvas and icon; an exit fade leaves the
                    // screen covered.
                    if (to <= 0f)
                    {
                        transitionCanvas.gameObject.SetActive(false);
                        HideLoadingAnimation();
					}
				});
	}

	/// <summary>
	/// Debug zoom with its own distance, duration, ease and a choice of which effects to hide.
	/// </summary>
	[Header("[ HAX ZoomOut ]")]
	public float haxZoomDuration = 10;
	public float haxZoomOutDistance = -10;
	public Ease haxEase = Ease.Linear;
	public bool haxHideWater;
	public bool haxHideSunrays;
	public bool haxHideShadows;
    public bool haxStopClouds;

	private bool haxZoomed;


	/// <summary>
	/// Acts as a toggle: a second call runs ZoomIn instead. It finds the world objects with
	/// FindObjectOfType rather than reading the world context. Example: with OffsetY 1.4, y grows
	/// by -10*1.4/-3.5 = 4 and z becomes -10.
	/// </summary>
	public void Test_ZoomOut()
	{
        if (haxZoomed)
        {
            Test_ZoomIn();
            return;
        }
        haxZoomed = true;
	    Transform gameCamera = ProCamera2D.Instance.GameCamera.transform;

		cachedRotation = gameCamera.rotation.eulerAngles;

		ProCamera2D.Instance.RecalculateTargetsMidPoint();
		var zoomedOutPos = ProCamera2D.Instance.TargetsMidPoint;
		zoomedOutPos.y += haxZoomOutDistance * ProCamera2D.Instance.OffsetY / zoomedInPositionZ;
		zoomedOutPos.z = haxZoomOutDistance;

        ProCamera2D.Instance.enabled = false;

        gameCamera.DOKill();
        gameCamera.DOLocalMove(zoomedOutPos, haxZoomDuration)
                  .SetEase(haxEase)
                  .SetUpdate(isIndependentUpdate: true);

		if(haxHideWater)
		{
			waterMask.DOKill(complete: true);
            waterMask.enabled = true;
            waterMask.DOFade(1f, haxZoomDuration)
                     .SetUpdate(isIndependentUpdate: true)
                     .OnComplete(() => 
			{
				Water water = GameObject.FindObjectOfType<Water>();
				if (water != null)
				{
					water.SetActive(false);
				
				}
			});

		}

		if (haxHideSunrays)
		{
			SunrayFader sunRayFader = GameObject.FindObjectOfType<SunrayFader>();
			if (sunRayFader != null)
			{
				sunRayFader.FadeOut(haxEase, haxZoomDuration);
			}
		}

        if (haxHideShadows)
		{
			MinimapFaderManager minimapFader = GameObject.FindObjectOfType<MinimapFaderManager>();
			if (minimapFader != null)
			{
				minimapFader.FadeOut(haxEase, haxZoomDuration);
			}
		}

        if (haxStopClouds)
		{
			CloudFaderManager cloudFader = GameObject.FindObjectOfType<CloudFaderManager>();
			if (cloudFader != null)
			{
				cloudFader.EnableMinimapMode();
			}		
		}
	}

    /// <summary>
    /// Clears the toggle and uses the normal ZoomIn, so every hidden effect is restored.
    /// </summary>
    private void Test_ZoomIn()
    {
        haxZoomed = false;
        ZoomIn();
    }


    /// <summary>
    /// Zero until the first ZoomOut sets it.
    /// </summary>
    private Vector3 cachedPosition;

    /// <summary>
    /// Plays the selection sound, then has the pan controller recenter using the position saved by
    /// ZoomOut.
    /// </summary>
    public void CenterOnCharacters()
    {
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
        cameraPanController.CenterOnCharacters(cachedPosition);
    }

    public bool isCenteringOnCharacters { get; private set; }
}
