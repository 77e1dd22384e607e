/// <summary>
/// Builds matchers that pick audio entities by their components. AllOf and AnyOf pass indices or
/// other matchers straight to the generic Entitas matcher. Each named property builds a matcher for
/// one AudioComponentsLookup index on first read and caches it in a static field. Cached matchers
/// are given the lookup's component names so they print readable names rather than numbers, and
/// after the first read every caller gets the same matcher object.
/// </summary>
public sealed class AudioMatcher {

    /// <summary>
    /// Matches entities that hold every listed index; for example, passing the BGM and BGMVolume
    /// indices keeps only BGM entities that also carry a volume.
    /// </summary>
    public static Entitas.IAllOfMatcher<AudioEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<AudioEntity>.AllOf(indices);
    }

    /// <summary>
    /// Lets the named properties below be combined into one all-of condition, for example
    /// AllOf(Sound, Position).
    /// </summary>
    public static Entitas.IAllOfMatcher<AudioEntity> AllOf(params Entitas.IMatcher<AudioEntity>[] matchers) {
        return Entitas.Matcher<AudioEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities that hold at least one listed index; for example, passing the BGM and SFX
    /// indices selects entities flagged with either marker or both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AudioEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<AudioEntity>.AnyOf(indices);
    }

    public static Entitas.IAnyOfMatcher<AudioEntity> AnyOf(params Entitas.IMatcher<AudioEntity>[] matchers) {
        return Entitas.Matcher<AudioEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Null until Ambient is first read; nothing here ever clears it afterwards.
    /// </summary>
    static Entitas.IMatcher<AudioEntity> _matcherAmbient;

    public static Entitas.IMatcher<AudioEntity> Ambient {
        get {
            if (_matcherAmbient == null) {
                // The cast is needed because only the concrete Matcher type exposes
                // componentNames, while AllOf returns an interface.
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Ambient);
                // Lets the matcher show names such as Ambient instead of a bare index; the field
                // refers to the lookup's own array.
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAmbient = matcher;
            }

            // Every later read returns this same object.
            return _matcherAmbient;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherAudioDestroyedListener;

    public static Entitas.IMatcher<AudioEntity> AudioDestroyedListener {
        get {
            if (_matcherAudioDestroyedListener == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioDestroyedListener);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioDestroyedListener = matcher;
            }

            return _matcherAudioDestroyedListener;
        }
    }

    /// <summary>
    /// This is the matcher; it is distinct from UnityEngine.AudioSource, which AudioEntity stores
    /// inside AudioSourceComponent.
    /// </summary>
    static Entitas.IMatcher<AudioEntity> _matcherAudioSource;

    public static Entitas.IMatcher<AudioEntity> AudioSource {
        get {
            if (_matcherAudioSource == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.AudioSource);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherAudioSource = matcher;
            }

            return _matcherAudioSource;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherBGM;

    public static Entitas.IMatcher<AudioEntity> BGM {
        get {
            if (_matcherBGM == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.BGM);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherBGM = matcher;
            }

            return _matcherBGM;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherBGMVolume;

    public static Entitas.IMatcher<AudioEntity> BGMVolume {
        get {
            if (_matcherBGMVolume == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.BGMVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherBGMVolume = matcher;
            }

            return _matcherBGMVolume;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherChromaAnimationName;

    public static Entitas.IMatcher<AudioEntity> ChromaAnimationName {
        get {
            if (_matcherChromaAnimationName == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.ChromaAnimationName);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherChromaAnimationName = matcher;
            }

            return _matcherChromaAnimationName;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherChromaIdleAnimationName;

    public static Entitas.IMatcher<AudioEntity> ChromaIdleAnimationName {
        get {
            if (_matcherChromaIdleAnimationName == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.ChromaIdleAnimationName);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherChromaIdleAnimationName = matcher;
            }

            return _matcherChromaIdleAnimationName;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherDestroyed;

    public static Entitas.IMatcher<AudioEntity> Destroyed {
        get {
            // DestroyDestroyedAudioSystem builds its group from this matcher, so setting
            // isDestroyed on an entity marks it for destruction at cleanup.
            if (_matcherDestroyed == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Destroyed);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherDestroyed = matcher;
            }

            return _matcherDestroyed;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherDuration;

    public static Entitas.IMatcher<AudioEntity> Duration {
        get {
            if (_matcherDuration == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Duration);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherDuration = matcher;
            }

            return _matcherDuration;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherFadeDuration;

    public static Entitas.IMatcher<AudioEntity> FadeDuration {
        get {
            if (_matcherFadeDuration == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.FadeDuration);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherFadeDuration = matcher;
            }

            return _matcherFadeDuration;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherLoop;

    public static Entitas.IMatcher<AudioEntity> Loop {
        get {
            if (_matcherLoop == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Loop);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherLoop = matcher;
            }

            return _matcherLoop;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherPosition;

    public static Entitas.IMatcher<AudioEntity> Position {
        get {
            // Matches audio entities only; combat entities keep their own PositionComponent at
            // CombatComponentsLookup.Position.
            if (_matcherPosition == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Position);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPosition = matcher;
            }

            return _matcherPosition;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherPriority;

    public static Entitas.IMatcher<AudioEntity> Priority {
        get {
            if (_matcherPriority == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Priority);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherPriority = matcher;
            }

            return _matcherPriority;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherSFX;

    public static Entitas.IMatcher<AudioEntity> SFX {
        get {
            // Matches every entity with the SFX marker, with or without an SFXVolume component.
            if (_matcherSFX == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SFX);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSFX = matcher;
            }

            return _matcherSFX;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherSFXVolume;

    public static Entitas.IMatcher<AudioEntity> SFXVolume {
        get {
            if (_matcherSFXVolume == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SFXVolume);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSFXVolume = matcher;
            }

            return _matcherSFXVolume;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherSound;

    public static Entitas.IMatcher<AudioEntity> Sound {
        get {
            // Selects entities that carry a SoundComponent, whose field is data rather than value.
            if (_matcherSound == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.Sound);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSound = matcher;
            }

            return _matcherSound;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherStopCommand;

    public static Entitas.IMatcher<AudioEntity> StopCommand {
        get {
            if (_matcherStopCommand == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.StopCommand);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherStopCommand = matcher;
            }

            return _matcherStopCommand;
        }
    }

    static Entitas.IMatcher<AudioEntity> _matcherSuppressBGM;

    public static Entitas.IMatcher<AudioEntity> SuppressBGM {
        get {
            // A new audio component needs its own cache field and property built the same way,
            // with a lookup index to match.
            if (_matcherSuppressBGM == null) {
                var matcher = (Entitas.Matcher<AudioEntity>)Entitas.Matcher<AudioEntity>.AllOf(AudioComponentsLookup.SuppressBGM);
                matcher.componentNames = AudioComponentsLookup.componentNames;
                _matcherSuppressBGM = matcher;
            }

            return _matcherSuppressBGM;
        }
    }
}
