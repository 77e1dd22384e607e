/// <summary>
/// Gives each Audio component a fixed integer index and supplies parallel name and type arrays,
/// which AudioContext passes to Entitas.ContextInfo. The constants, componentNames and
/// componentTypes must stay in the same order. For example, index 7 (Destroyed) must match both the
/// eighth name and the eighth type.
/// </summary>
public static class AudioComponentsLookup
{
    public const int Ambient = 0;
    public const int AudioDestroyedListener = 1;
    public const int AudioSource = 2;
    public const int BGM = 3;
    public const int BGMVolume = 4;
    public const int ChromaAnimationName = 5;
    public const int ChromaIdleAnimationName = 6;
    public const int Destroyed = 7;
    public const int Duration = 8;
    public const int FadeDuration = 9;
    public const int Loop = 10;
    public const int Position = 11;
    public const int Priority = 12;
    public const int SFX = 13;
    public const int SFXVolume = 14;
    public const int Sound = 15;
    public const int StopCommand = 16;
    public const int SuppressBGM = 17;

    /// <summary>
    /// Counts indices 0 through 17. AudioContext's constructor passes the same 18 as a literal, so
    /// both must change together.
    /// </summary>
    public const int TotalComponents = 18;

    /// <summary>
    /// Position i holds the name for index i; for example, componentNames[15] is "Sound".
    /// </summary>
    public static readonly string[] componentNames = {
        "Ambient",
        "AudioDestroyedListener",
        "AudioSource",
        "BGM",
        "BGMVolume",
        "ChromaAnimationName",
        "ChromaIdleAnimationName",
        "Destroyed",
        "Duration",
        "FadeDuration",
        "Loop",
        "Position",
        "Priority",
        "SFX",
        "SFXVolume",
        "Sound",
        "StopCommand",
        "SuppressBGM"
    };

    /// <summary>
    /// Position i holds the component class for index i. A new component must be appended here, to
    /// the names and to the constants.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(AmbientComponent),
        typeof(AudioDestroyedListenerComponent),
        typeof(AudioSourceComponent),
        typeof(BGMComponent),
        typeof(BGMVolumeComponent),
        typeof(ChromaAnimationNameComponent),
        typeof(ChromaIdleAnimationNameComponent),
        typeof(DestroyedComponent),
        typeof(DurationComponent),
        typeof(FadeDurationComponent),
        typeof(LoopComponent),
        typeof(PositionComponent),
        typeof(PriorityComponent),
        typeof(SFXComponent),
        typeof(SFXVolumeComponent),
        typeof(SoundComponent),
        typeof(StopCommandComponent),
        typeof(SuppressBGMComponent)
    };
}
