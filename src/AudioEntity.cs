/// <summary>
/// Gives audio entities typed access to their Entitas components, each kept in the base entity's
/// slot numbered by an AudioComponentsLookup constant. Components that hold a value get a getter, a
/// has-check and Add, Replace and Remove methods. These methods take a pooled or new component from
/// CreateComponent, set its field, then hand it to the base entity. Marker components appear as
/// bool properties whose setter adds or removes a component with no field set. The
/// destroyed-listener list also has per-listener helpers that edit the stored list, then replace
/// the component so the change is reported.
/// </summary>
public sealed class AudioEntity : Entitas.Entity, IDestroyedEntity, IPositionEntity {

    /// <summary>
    /// One instance that every entity can share for the Ambient marker when the pool is empty; no
    /// field of it is ever set here, so sharing it leaves nothing that could differ between
    /// entities.
    /// </summary>
    static readonly AmbientComponent ambientComponent = new AmbientComponent();

    public bool isAmbient {
        get { return HasComponent(AudioComponentsLookup.Ambient); }
        set {
            // Entitas throws when adding a component that is already present or removing one that
            // is absent, so the setter acts only on a real change; setting true twice is a no-op.
            if (value != isAmbient) {
                var index = AudioComponentsLookup.Ambient;
                if (value) {
                    // Components removed from entities go back into this per-index pool, and
                    // reusing one here avoids an allocation.
                    var componentPool = GetComponentPool(index);
                    // Example: after one entity clears isAmbient, its component sits in the pool,
                    // so the next entity set to true pops that one; with an empty pool the shared
                    // static instance is used instead.
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : ambientComponent;

                    AddComponent(index, component);
                } else {
                    // Removal puts the component back into the pool that the true branch pops
                    // from.
                    RemoveComponent(index);
                }
            }
        }
    }

    /// <summary>
    /// GetComponent fails when the component is absent, so callers should check
    /// hasAudioDestroyedListener before reading this.
    /// </summary>
    public AudioDestroyedListenerComponent audioDestroyedListener { get { return (AudioDestroyedListenerComponent)GetComponent(AudioComponentsLookup.AudioDestroyedListener); } }
    public bool hasAudioDestroyedListener { get { return HasComponent(AudioComponentsLookup.AudioDestroyedListener); } }

    /// <summary>
    /// Stores the given list object itself as the value, so later per-listener edits change this
    /// same list. Throws if the component is already present; use Replace to overwrite it.
    /// </summary>
    public void AddAudioDestroyedListener(System.Collections.Generic.List<IAudioDestroyedListener> newValue) {
        var index = AudioComponentsLookup.AudioDestroyedListener;
        // CreateComponent pops a pooled component for this index or makes a new one, so a pooled
        // one may still carry an old value until the next line overwrites it.
        var component = (AudioDestroyedListenerComponent)CreateComponent(index, typeof(AudioDestroyedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Works whether or not the component is present: an absent one is added, while a present one
    /// is swapped and its old instance goes back to the pool. The entity then reports the
    /// replacement to anything watching it.
    /// </summary>
    public void ReplaceAudioDestroyedListener(System.Collections.Generic.List<IAudioDestroyedListener> newValue) {
        var index = AudioComponentsLookup.AudioDestroyedListener;
        var component = (AudioDestroyedListenerComponent)CreateComponent(index, typeof(AudioDestroyedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudioDestroyedListener() {
        RemoveComponent(AudioComponentsLookup.AudioDestroyedListener);
    }

    /// <summary>
    /// Appends one listener and creates the list on first use. Example: with [a] stored, adding b
    /// leaves [a, b] in the same list; adding a again gives [a, a], because nothing checks for
    /// duplicates.
    /// </summary>
    public void AddAudioDestroyedListener(IAudioDestroyedListener value) {
        var listenerList = hasAudioDestroyedListener
            ? audioDestroyedListener.value
            : new System.Collections.Generic.List<IAudioDestroyedListener>();
        listenerList.Add(value);
        // The list was already edited in place, but replacing the component is still needed so the
        // entity raises a change event for its groups.
        ReplaceAudioDestroyedListener(listenerList);
    }

    /// <summary>
    /// Expects the component to be present, since the list is read through audioDestroyedListener
    /// with no has-check.
    /// </summary>
    public void RemoveAudioDestroyedListener(IAudioDestroyedListener value, bool removeComponentWhenEmpty = true) {
        var listenerList = audioDestroyedListener.value;
        // List.Remove drops only the first match; an unknown listener leaves the list unchanged,
        // but the code still goes on to the replace or remove below.
        listenerList.Remove(value);
        // Example: [a, b] minus a leaves [b], so the component is replaced; [b] minus b leaves an
        // empty list, which removes the component unless removeComponentWhenEmpty is false, in
        // which case the empty list stays attached.
        if (removeComponentWhenEmpty && listenerList.Count == 0) {
            RemoveAudioDestroyedListener();
        } else {
            ReplaceAudioDestroyedListener(listenerList);
        }
    }

    public AudioSourceComponent audioSource { get { return (AudioSourceComponent)GetComponent(AudioComponentsLookup.AudioSource); } }
    public bool hasAudioSource { get { return HasComponent(AudioComponentsLookup.AudioSource); } }

    /// <summary>
    /// Add, Replace and Remove for every valued component below follow this same shape; only the
    /// index, the component type and the parameter change.
    /// </summary>
    public void AddAudioSource(UnityEngine.AudioSource newValue) {
        var index = AudioComponentsLookup.AudioSource;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceAudioSource(UnityEngine.AudioSource newValue) {
        var index = AudioComponentsLookup.AudioSource;
        var component = (AudioSourceComponent)CreateComponent(index, typeof(AudioSourceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveAudioSource() {
        RemoveComponent(AudioComponentsLookup.AudioSource);
    }

    /// <summary>
    /// Shared fallback for the BGM marker, used only when that index's pool has nothing to pop.
    /// </summary>
    static readonly BGMComponent bGMComponent = new BGMComponent();

    public bool isBGM {
        get { return HasComponent(AudioComponentsLookup.BGM); }
        set {
            if (value != isBGM) {
                var index = AudioComponentsLookup.BGM;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : bGMComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public BGMVolumeComponent bGMVolume { get { return (BGMVolumeComponent)GetComponent(AudioComponentsLookup.BGMVolume); } }
    public bool hasBGMVolume { get { return HasComponent(AudioComponentsLookup.BGMVolume); } }

    /// <summary>
    /// The volume float is stored as given; no range is enforced here.
    /// </summary>
    public void AddBGMVolume(float newValue) {
        var index = AudioComponentsLookup.BGMVolume;
        var component = (BGMVolumeComponent)CreateComponent(index, typeof(BGMVolumeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceBGMVolume(float newValue) {
        var index = AudioComponentsLookup.BGMVolume;
        var component = (BGMVolumeComponent)CreateComponent(index, typeof(BGMVolumeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveBGMVolume() {
        RemoveComponent(AudioComponentsLookup.BGMVolume);
    }

    public ChromaAnimationNameComponent chromaAnimationName { get { return (ChromaAnimationNameComponent)GetComponent(AudioComponentsLookup.ChromaAnimationName); } }
    public bool hasChromaAnimationName { get { return HasComponent(AudioComponentsLookup.ChromaAnimationName); } }

    /// <summary>
    /// Stores the string as passed, including null; nothing here validates it.
    /// </summary>
    public void AddChromaAnimationName(string newValue) {
        var index = AudioComponentsLookup.ChromaAnimationName;
        var component = (ChromaAnimationNameComponent)CreateComponent(index, typeof(ChromaAnimationNameComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceChromaAnimationName(string newValue) {
        var index = AudioComponentsLookup.ChromaAnimationName;
        var component = (ChromaAnimationNameComponent)CreateComponent(index, typeof(ChromaAnimationNameComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveChromaAnimationName() {
        RemoveComponent(AudioComponentsLookup.ChromaAnimationName);
    }

    public ChromaIdleAnimationNameComponent chromaIdleAnimationName { get { return (ChromaIdleAnimationNameComponent)GetComponent(AudioComponentsLookup.ChromaIdleAnimationName); } }
    public bool hasChromaIdleAnimationName { get { return HasComponent(AudioComponentsLookup.ChromaIdleAnimationName); } }

    public void AddChromaIdleAnimationName(string newValue) {
        var index = AudioComponentsLookup.ChromaIdleAnimationName;
        var component = (ChromaIdleAnimationNameComponent)CreateComponent(index, typeof(ChromaIdleAnimationNameComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceChromaIdleAnimationName(string newValue) {
        var index = AudioComponentsLookup.ChromaIdleAnimationName;
        var component = (ChromaIdleAnimationNameComponent)CreateComponent(index, typeof(ChromaIdleAnimationNameComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveChromaIdleAnimationName() {
        RemoveComponent(AudioComponentsLookup.ChromaIdleAnimationName);
    }

    static readonly DestroyedComponent destroyedComponent = new DestroyedComponent();

    /// <summary>
    /// Setting this true puts the entity into the group that DestroyDestroyedAudioSystem builds
    /// from AudioMatcher.Destroyed, so the entity is destroyed at the next cleanup.
    /// </summary>
    public bool isDestroyed {
        get { return HasComponent(AudioComponentsLookup.Destroyed); }
        set {
            if (value != isDestroyed) {
                var index = AudioComponentsLookup.Destroyed;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : destroyedComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public DurationComponent duration { get { return (DurationComponent)GetComponent(AudioComponentsLookup.Duration); } }
    public bool hasDuration { get { return HasComponent(AudioComponentsLookup.Duration); } }

    /// <summary>
    /// Duration and FadeDuration each hold one float; nothing here rejects zero or negative values.
    /// </summary>
    public void AddDuration(float newValue) {
        var index = AudioComponentsLookup.Duration;
        var component = (DurationComponent)CreateComponent(index, typeof(DurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceDuration(float newValue) {
        var index = AudioComponentsLookup.Duration;
        var component = (DurationComponent)CreateComponent(index, typeof(DurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveDuration() {
        RemoveComponent(AudioComponentsLookup.Duration);
    }

    public FadeDurationComponent fadeDuration { get { return (FadeDurationComponent)GetComponent(AudioComponentsLookup.FadeDuration); } }
    public bool hasFadeDuration { get { return HasComponent(AudioComponentsLookup.FadeDuration); } }

    public void AddFadeDuration(float newValue) {
        var index = AudioComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFadeDuration(float newValue) {
        var index = AudioComponentsLookup.FadeDuration;
        var component = (FadeDurationComponent)CreateComponent(index, typeof(FadeDurationComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFadeDuration() {
        RemoveComponent(AudioComponentsLookup.FadeDuration);
    }

    /// <summary>
    /// Shared fallback for the Loop marker, handled the same way as the other marker properties.
    /// </summary>
    static readonly LoopComponent loopComponent = new LoopComponent();

    public bool isLoop {
        get { return HasComponent(AudioComponentsLookup.Loop); }
        set {
            if (value != isLoop) {
                var index = AudioComponentsLookup.Loop;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : loopComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public PositionComponent position { get { return (PositionComponent)GetComponent(AudioComponentsLookup.Position); } }
    public bool hasPosition { get { return HasComponent(AudioComponentsLookup.Position); } }

    public void AddPosition(UnityEngine.Vector3 newValue) {
        var index = AudioComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Assigning a new value through Replace, rather than changing position.value directly, is what
    /// makes the entity report the change.
    /// </summary>
    public void ReplacePosition(UnityEngine.Vector3 newValue) {
        var index = AudioComponentsLookup.Position;
        var component = (PositionComponent)CreateComponent(index, typeof(PositionComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePosition() {
        RemoveComponent(AudioComponentsLookup.Position);
    }

    public PriorityComponent priority { get { return (PriorityComponent)GetComponent(AudioComponentsLookup.Priority); } }
    public bool hasPriority { get { return HasComponent(AudioComponentsLookup.Priority); } }

    /// <summary>
    /// The int is stored with no bounds applied here.
    /// </summary>
    public void AddPriority(int newValue) {
        var index = AudioComponentsLookup.Priority;
        var component = (PriorityComponent)CreateComponent(index, typeof(PriorityComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplacePriority(int newValue) {
        var index = AudioComponentsLookup.Priority;
        var component = (PriorityComponent)CreateComponent(index, typeof(PriorityComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemovePriority() {
        RemoveComponent(AudioComponentsLookup.Priority);
    }

    static readonly SFXComponent sFXComponent = new SFXComponent();

    public bool isSFX {
        get { return HasComponent(AudioComponentsLookup.SFX); }
        set {
            if (value != isSFX) {
                var index = AudioComponentsLookup.SFX;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : sFXComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    public SFXVolumeComponent sFXVolume { get { return (SFXVolumeComponent)GetComponent(AudioComponentsLookup.SFXVolume); } }
    public bool hasSFXVolume { get { return HasComponent(AudioComponentsLookup.SFXVolume); } }

    /// <summary>
    /// Stored unchecked like BGMVolume, but in its own component and index, so BGM and SFX volumes
    /// can be set independently.
    /// </summary>
    public void AddSFXVolume(float newValue) {
        var index = AudioComponentsLookup.SFXVolume;
        var component = (SFXVolumeComponent)CreateComponent(index, typeof(SFXVolumeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSFXVolume(float newValue) {
        var index = AudioComponentsLookup.SFXVolume;
        var component = (SFXVolumeComponent)CreateComponent(index, typeof(SFXVolumeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSFXVolume() {
        RemoveComponent(AudioComponentsLookup.SFXVolume);
    }

    public SoundComponent sound { get { return (SoundComponent)GetComponent(AudioComponentsLookup.Sound); } }
    public bool hasSound { get { return HasComponent(AudioComponentsLookup.Sound); } }

    public void AddSound(CatQuest.Data.SoundData newData) {
        var index = AudioComponentsLookup.Sound;
        var component = (SoundComponent)CreateComponent(index, typeof(SoundComponent));
        // Unlike the other valued components, this one's field is named data, not value.
        component.data = newData;
        AddComponent(index, component);
    }

    public void ReplaceSound(CatQuest.Data.SoundData newData) {
        var index = AudioComponentsLookup.Sound;
        var component = (SoundComponent)CreateComponent(index, typeof(SoundComponent));
        component.data = newData;
        ReplaceComponent(index, component);
    }

    public void RemoveSound() {
        RemoveComponent(AudioComponentsLookup.Sound);
    }

    /// <summary>
    /// Shared fallback for the StopCommand marker; it is added and removed like the other markers.
    /// </summary>
    static readonly StopCommandComponent stopCommandComponent = new StopCommandComponent();

    public bool isStopCommand {
        get { return HasComponent(AudioComponentsLookup.StopCommand); }
        set {
            if (value != isStopCommand) {
                var index = AudioComponentsLookup.StopCommand;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : stopCommandComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }

    static readonly SuppressBGMComponent suppressBGMComponent = new SuppressBGMComponent();

    /// <summary>
    /// Same add-or-remove-on-change rule as the other markers, with its own shared instance as
    /// fallback.
    /// </summary>
    public bool isSuppressBGM {
        get { return HasComponent(AudioComponentsLookup.SuppressBGM); }
        set {
            if (value != isSuppressBGM) {
                var index = AudioComponentsLookup.SuppressBGM;
                if (value) {
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : suppressBGMComponent;

                    AddComponent(index, component);
                } else {
                    RemoveComponent(index);
                }
            }
        }
    }
}
