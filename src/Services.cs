/*
 * Plain holder that passes concrete service instances to the registration systems.
 */
using CatQuest;
public class Services
{
    public ISceneManagementService scene;
    public ICameraService camera;
    public IParticleSystemService particleSystems;
    public ITimeService time;
    public IGameObjectPoolService gameObject;
    public InputService input;
}
