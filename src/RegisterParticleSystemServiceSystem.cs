/*
 * On Initialize, publishes the injected particle system service as the unique framework component,
 * replacing any earlier one.
 */
using CatQuest;
using Entitas;
public class RegisterParticleSystemServiceSystem : IInitializeSystem
{
    private FrameworkContext context;
    private IParticleSystemService service;
    public RegisterParticleSystemServiceSystem(Contexts contexts, IParticleSystemService service)
    {
        context = contexts.framework;
        this.service = service;
    }
    public void Initialize()
    {
        context.ReplaceParticleSystemService(service);
    }
}
