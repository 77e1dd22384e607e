/*
 * On Initialize, publishes the injected scene management service as the unique framework
 * component, replacing any earlier one.
 */
using CatQuest;
using Entitas;
public class RegisterSceneManagementServiceSystem : IInitializeSystem
{
    private FrameworkContext context;
    private ISceneManagementService service;
    public RegisterSceneManagementServiceSystem(Contexts contexts, ISceneManagementService service)
    {
        context = contexts.framework;
        this.service = service;
    }
    public void Initialize()
    {
        context.ReplaceSceneManagementService(service);
    }
}
