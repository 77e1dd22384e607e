/*
 * Bundles the framework's Entitas systems into one feature that runs them in the order added:
 * service registration and framework initialization first, then the scene, particle, camera, time,
 * input and audio systems, with the framework and GUI event systems last.
 */
using Entitas;

public class FrameworkSystems : Feature
{
    public FrameworkSystems(Contexts contexts, Services services)
    {
        Add(new ServiceRegistrationSystems(contexts, services));
        Add(new InitializeFrameworkSystem(contexts));
        Add(new SceneManagementServiceSystem(contexts));
        Add(new ParticleSystemServiceSystem(contexts));
        Add(new FrameworkCameraShakeSystem(contexts));
        Add(new FrameworkCameraConstantShakeSystem(contexts));
        Add(new FrameworkCameraCommandCleanupSystem(contexts));
        Add(new TimeServiceSystem(contexts));
        Add(new InputSystems(contexts));
        Add(new AudioSystem(contexts));
        Add(new RazerChromaSystems(contexts));
        Add(new FrameworkEventSystems(contexts));

        Add(new GUIEventSystems(contexts));
    }
}
