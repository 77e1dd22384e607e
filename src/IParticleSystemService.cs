using CatQuest.Data;

/// <summary>
/// Ambient particle systems, played by preset.
/// </summary>
public interface IParticleSystemService
{
    void Play(ParticleSystemPreset preset);
}
