/*
 * Groups the service registration systems in one Feature; Entitas runs their Initialize methods in
 * the order they are added.
 */
using Entitas;

public class ServiceRegistrationSystems : Feature
{
    public ServiceRegistrationSystems(Contexts contexts, Services services)
    {
        Add(new RegisterSceneManagementServiceSystem(contexts, services.scene));
        Add(new RegisterCameraServiceSystem(contexts, services.camera));
        Add(new RegisterParticleSystemServiceSystem(contexts, services.particleSystems));
        Add(new RegisterTimeServiceSystem(contexts, services.time));
        // This system also calls the pool's own Initialize after registering it.
        Add(new RegisterGameObjectPoolServiceSystem(contexts, services.gameObject));
    }
}
