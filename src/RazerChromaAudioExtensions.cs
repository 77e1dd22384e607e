/// <summary>
/// Creates an audio entity requesting a Chroma animation by name, sets its loop flag, and returns
/// it.
/// </summary>
public static class RazerChromaAudioExtensions
{
    public static AudioEntity CreatePlayChromaAnimationEntity(this AudioContext context, string animationName, bool loop)
    {
        var audioEntity = context.CreateEntity();
        audioEntity.AddChromaAnimationName(animationName);
        audioEntity.isLoop = loop;
        return audioEntity;
    }
}
