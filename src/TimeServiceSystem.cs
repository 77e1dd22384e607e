/*
 * Forwards Initialize and the per-frame Execute to the time service found in the framework
 * context, so that service must be registered before this system initializes.
 */
using CatQuest;
using Entitas;
public class TimeServiceSystem : IInitializeSystem, IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    public TimeServiceSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
    }
    public void Initialize()
    {
        frameworkContext.timeService.value.Initialize();
    }
    public void Execute()
    {
        frameworkContext.timeService.value.Execute();
    }
}
