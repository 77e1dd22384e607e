/// <summary>
/// Groups the Chroma systems in run order: spell reaction, idle, playback, then audio cleanup.
/// </summary>
public class RazerChromaSystems : Feature
{
    public RazerChromaSystems(Contexts contexts) : base()
    {
        Add(new PlayChromaAnimationForSpell(contexts));
        Add(new PlayChromaIdleAnimation(contexts));
        Add(new PlayChromaAnimationSystem(contexts));
        Add(new AudioCleanupSystems(contexts));
    }
}
