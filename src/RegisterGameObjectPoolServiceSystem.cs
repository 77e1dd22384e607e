/*
 * On Initialize, publishes the injected pool service as a unique framework component and then
 * initializes the pool itself.
 */
using Entitas;

public class RegisterGameObjectPoolServiceSystem : IInitializeSystem
{
    private readonly FrameworkContext frameworkContext;
    private IGameObjectPoolService service;
    public RegisterGameObjectPoolServiceSystem(Contexts contexts, IGameObjectPoolService service)
    {
        frameworkContext = contexts.framework;
        this.service = service;
    }
    public void Initialize()
    {
        frameworkContext.ReplaceGameObjectPoolService(service);
        // The pool is already registered in the context when its own Initialize runs.
        service.Initialize();
    }
}
