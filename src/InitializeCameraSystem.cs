/*
 * Applies the config context's camera preset to the ProCamera2D camera at startup and again
 * whenever the preset is replaced. The preset sets rotation, field of view and an absolute offset,
 * and keeps the shake plugin's rotation matching the camera's. On Switch in minimap mode, the
 * camera service readjusts zoom and the small-mobile-device field of view overrides the preset's.
 */
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using Entitas;

public sealed class InitializeCameraSystem : ReactiveSystem<ConfigEntity>, IInitializeSystem
{
    ConfigContext configContext;

    public InitializeCameraSystem(Contexts contexts) : base(contexts.config)
    {
        this.configContext = contexts.config;
    }

    public void Initialize()
    {
        // The startup call covers a preset that was set before the collector existed, since the
        // collector only sees later changes.
        ApplyCameraPreset(configContext.cameraPreset.value);
    }

    protected override void Execute(System.Collections.Generic.List<ConfigEntity> entities)
    {
        foreach (var e in entities)
        {
            ApplyCameraPreset(e.cameraPreset.value);
        }
    }

    protected override bool Filter(ConfigEntity entity)
    {
        return true;
    }

    protected override ICollector<ConfigEntity> GetTrigger(IContext<ConfigEntity> context)
    {
        return context.CreateCollector(ConfigMatcher.CameraPreset);
    }

    void ApplyCameraPreset(CameraPreset preset)
    {
        ProCamera2D.Instance.GameCamera.transform.localEulerAngles = preset.rotation;
        
        ProCamera2D.Instance.GameCamera.fieldOfView = preset.fieldOfView;
        
        // Relative offset is turned off so the preset's x and y are used as absolute values.
        ProCamera2D.Instance.IsRelativeOffset = false;
        ProCamera2D.Instance.OffsetX = preset.offset.x;
        ProCamera2D.Instance.OffsetY = preset.offset.y;
        
        // The shake plugin is given the same rotation, so shakes stay aligned with the rotated
        // camera.
        ProCamera2DShake.Instance.SetRotation(preset.rotation);
        
        if (preset.autoFOV)
        {
            // AutoFOV runs after the preset's field of view is set, so it can replace that value.
            Utils.AutoFOV(preset);
        }

        var platform = Contexts.sharedInstance.config.platform.value;
        var cameraService = Contexts.sharedInstance.framework.cameraService.value as PC2DCameraService;
        // This check runs last, so in minimap mode on Switch the field of view set here wins over
        // both the preset and AutoFOV.
        if (platform == Platform.Switch && cameraService.IsInMinimapMode)
        {
            cameraService.ZoomAdjust();
            int fov = Contexts.sharedInstance.config.gameConfig.value.cameraPresets.SmallMobileDevice.fieldOfView;
            ProCamera2D.Instance.GameCamera.fieldOfView = fov;            
        }
    }
}
