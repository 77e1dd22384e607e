/*
 * On Initialize, publishes the injected time service as the unique framework TimeService
 * component, replacing any earlier one.
 */
using CatQuest;
using Entitas;
public class RegisterTimeServiceSystem : IInitializeSystem
{
    private FrameworkContext context;
    private ITimeService service;
    public RegisterTimeServiceSystem(Contexts contexts, ITimeService service)
    {
        context = contexts.framework;
        this.service = service;
    }
    public void Initialize()
    {
        context.ReplaceTimeService(service);
    }
}
