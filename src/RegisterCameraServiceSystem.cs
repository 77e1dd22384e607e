/*
 * On Initialize, publishes the injected camera service as the unique framework CameraService
 * component, replacing any earlier one.
 */
using CatQuest;
using Entitas;
public class RegisterCameraServiceSystem : IInitializeSystem
{
    private FrameworkContext context;
    private ICameraService service;
    public RegisterCameraServiceSystem(Contexts contexts, ICameraService service)
    {
        context = contexts.framework;
        this.service = service;
    }
    public void Initialize()
    {
        context.ReplaceCameraService(service);
    }
}
