/// <summary>
/// Entitas context for audio entities, with unique-entity accessors for BGM volume, SFX volume, the
/// Chroma idle animation name and the SuppressBGM flag. Each unique value lives on at most one
/// entity, found through a group and GetSingleEntity. Set creates that entity, Replace updates it
/// or falls back to Set, and Remove destroys the whole entity. The value properties read through
/// the holder entity, so check the matching has property first.
/// </summary>
public sealed class AudioContext : Entitas.Context<AudioEntity>
{
    /// <summary>
    /// Passes 18 total components, a start creation index of 0, the lookup tables as context info,
    /// an UnsafeAERC reference counter for each entity, and an AudioEntity factory.
    /// </summary>
    public AudioContext() : base(18, 0, new Entitas.ContextInfo("Audio", AudioComponentsLookup.componentNames, AudioComponentsLookup.componentTypes), entity => new Entitas.UnsafeAERC(), () => new AudioEntity())
    {
    }
    /// <summary>
    /// GetSingleEntity returns null when no entity has BGMVolume and throws when more than one
    /// does.
    /// </summary>
    public AudioEntity bGMVolumeEntity { get { return GetGroup(AudioMatcher.BGMVolume).GetSingleEntity(); } }
    public BGMVolumeComponent bGMVolume { get { return bGMVolumeEntity.bGMVolume; } }
    public bool hasBGMVolume { get { return bGMVolumeEntity != null; } }

    public AudioEntity SetBGMVolume(float newValue)
    {
        // Refuses a second holder, because two would make every later GetSingleEntity lookup
        // throw.
        if (hasBGMVolume)
        {
            throw new Entitas.EntitasException("Could not set BGMVolume!\n" + this + " already has an entity with BGMVolumeComponent!",
                "You should check if the context already has a bGMVolumeEntity before setting it or use context.ReplaceBGMVolume().");
        }
        var entity = CreateEntity();
        entity.AddBGMVolume(newValue);
        return entity;
    }

    public void ReplaceBGMVolume(float newValue)
    {
        var entity = bGMVolumeEntity;
        // If no holder exists the value is created through Set; otherwise the component is
        // replaced on the existing entity.
        if (entity == null)
        {
            entity = SetBGMVolume(newValue);
        }
        else
        {
            entity.ReplaceBGMVolume(newValue);
        }
    }

    public void RemoveBGMVolume()
    {
        // Destroys the entire holder entity rather than only the component, so hasBGMVolume must
        // be true beforehand.
        bGMVolumeEntity.Destroy();
    }

    /// <summary>
    /// The Chroma idle animation name and the SFX volume below follow the same pattern, storing a
    /// string and a float.
    /// </summary>
    public AudioEntity chromaIdleAnimationNameEntity { get { return GetGroup(AudioMatcher.ChromaIdleAnimationName).GetSingleEntity(); } }
    public ChromaIdleAnimationNameComponent chromaIdleAnimationName { get { return chromaIdleAnimationNameEntity.chromaIdleAnimationName; } }
    public bool hasChromaIdleAnimationName { get { return chromaIdleAnimationNameEntity != null; } }

    public AudioEntity SetChromaIdleAnimationName(string newValue)
    {
        if (hasChromaIdleAnimationName)
        {
            throw new Entitas.EntitasException("Could not set ChromaIdleAnimationName!\n" + this + " already has an entity with ChromaIdleAnimationNameComponent!",
                "You should check if the context already has a chromaIdleAnimationNameEntity before setting it or use context.ReplaceChromaIdleAnimationName().");
        }
        var entity = CreateEntity();
        entity.AddChromaIdleAnimationName(newValue);
        return entity;
    }

    public void ReplaceChromaIdleAnimationName(string newValue)
    {
        var entity = chromaIdleAnimationNameEntity;
        if (entity == null)
        {
            entity = SetChromaIdleAnimationName(newValue);
        }
        else
        {
            entity.ReplaceChromaIdleAnimationName(newValue);
        }
    }

    public void RemoveChromaIdleAnimationName()
    {
        chromaIdleAnimationNameEntity.Destroy();
    }

    public AudioEntity sFXVolumeEntity { get { return GetGroup(AudioMatcher.SFXVolume).GetSingleEntity(); } }
    public SFXVolumeComponent sFXVolume { get { return sFXVolumeEntity.sFXVolume; } }
    public bool hasSFXVolume { get { return sFXVolumeEntity != null; } }

    public AudioEntity SetSFXVolume(float newValue)
    {
        if (hasSFXVolume)
        {
            throw new Entitas.EntitasException("Could not set SFXVolume!\n" + this + " already has an entity with SFXVolumeComponent!",
                "You should check if the context already has a sFXVolumeEntity before setting it or use context.ReplaceSFXVolume().");
        }
        var entity = CreateEntity();
        entity.AddSFXVolume(newValue);
        return entity;
    }

    public void ReplaceSFXVolume(float newValue)
    {
        var entity = sFXVolumeEntity;
        if (entity == null)
        {
            entity = SetSFXVolume(newValue);
        }
        else
        {
            entity.ReplaceSFXVolume(newValue);
        }
    }

    public void RemoveSFXVolume()
    {
        sFXVolumeEntity.Destroy();
    }

    public AudioEntity suppressBGMEntity { get { return GetGroup(AudioMatcher.SuppressBGM).GetSingleEntity(); } }
    /// <summary>
    /// SuppressBGM is a flag component, so the existence of its holder entity is the value.
    /// </summary>
    public bool isSuppressBGM
    {
        get { return suppressBGMEntity != null; }
        set
        {
            var entity = suppressBGMEntity;
            // Acts only when the requested state differs. True with no holder creates one, false
            // with a holder destroys it, and repeating the current value does nothing.
            if (value != (entity != null))
            {
                if (value)
                {
                    // Flagging a fresh entity makes it the holder that suppressBGMEntity finds
                    // next time.
                    CreateEntity().isSuppressBGM = true;
                }
                else
                {
                    entity.Destroy();
                }
            }
        }
    }
}
