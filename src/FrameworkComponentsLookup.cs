/*
 * Maps each component of this context to a fixed integer index, a display name and a runtime type,
 * so that code holding only an index can find the matching name or type. The constants, the name
 * array and the type array are three parallel views of one ordering. Adding, removing or
 * reordering a component means changing all three, plus the total, together.
 */
using Entitas;

public static class FrameworkComponentsLookup {

    /// <summary>
    /// Each constant is the position of its component in both arrays below. For example,
    /// CameraService = 1 selects "CameraService" in componentNames and
    /// typeof(CameraServiceComponent) in componentTypes.
    /// </summary>
    public const int BehaviorTreeControllerPool = 0;
    public const int CameraService = 1;
    public const int CameraShakeCommand = 2;
    public const int CameraStartConstantShakeCommmand = 3;
    public const int CameraStopConstantShakeCommmand = 4;
    public const int CameraTransitionData = 5;
    public const int Features = 6;
    public const int FileSystemService = 7;
    public const int GameObjectPoolService = 8;
    public const int ParticleSystemService = 9;
    public const int PlayParticleSystemPresetCommand = 10;
    public const int SavedSettings = 11;
    public const int SceneCommand = 12;
    public const int SceneManagementService = 13;
    public const int SceneTransition = 14;
    public const int SceneType = 15;
    public const int TimeService = 16;
    public const int TransitionEnterEnded = 17;
    public const int TransitionEnterEndedListener = 18;
    public const int TransitionEnterStarted = 19;
    public const int TransitionEnterStartedListener = 20;
    public const int TransitionExitEnded = 21;
    public const int TransitionExitEndedListener = 22;
    public const int TransitionExitStarted = 23;
    public const int TransitionExitStartedListener = 24;

    /// <summary>
    /// Must equal the number of index constants and the length of each array, which is 25 here with
    /// indices 0 to 24. Code that sizes per-entity storage from this value would go out of range if
    /// it were too small.
    /// </summary>
    public const int TotalComponents = 25;

    /// <summary>
    /// Names are listed in index order, so componentNames[i] labels the component whose constant is
    /// i, for example componentNames[TimeService] is "TimeService".
    /// </summary>
    public static readonly string[] componentNames = {
        "BehaviorTreeControllerPool",
        "CameraService",
        "CameraShakeCommand",
        "CameraStartConstantShakeCommmand",
        "CameraStopConstantShakeCommmand",
        "CameraTransitionData",
        "Features",
        "FileSystemService",
        "GameObjectPoolService",
        "ParticleSystemService",
        "PlayParticleSystemPresetCommand",
        "SavedSettings",
        "SceneCommand",
        "SceneManagementService",
        "SceneTransition",
        "SceneType",
        "TimeService",
        "TransitionEnterEnded",
        "TransitionEnterEndedListener",
        "TransitionEnterStarted",
        "TransitionEnterStartedListener",
        "TransitionExitEnded",
        "TransitionExitEndedListener",
        "TransitionExitStarted",
        "TransitionExitStartedListener"
    };

    /// <summary>
    /// Types are listed in the same index order as componentNames, so the name and the type at any
    /// given index describe the same component.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(BehaviorTreeControllerPoolComponent),
        typeof(CameraServiceComponent),
        typeof(CameraShakeCommandComponent),
        typeof(CameraStartConstantShakeCommmandComponent),
        typeof(CameraStopConstantShakeCommmandComponent),
        typeof(CameraTransitionDataComponent),
        typeof(FeaturesComponent),
        typeof(FileSystemServiceComponent),
        typeof(GameObjectPoolServiceComponent),
        typeof(ParticleSystemServiceComponent),
        typeof(PlayParticleSystemPresetCommandComponent),
        typeof(SavedSettingsComponent),
        typeof(SceneCommandComponent),
        typeof(SceneManagementServiceComponent),
        typeof(SceneTransitionComponent),
        typeof(SceneTypeComponent),
        typeof(TimeServiceComponent),
        typeof(TransitionEnterEndedComponent),
        typeof(TransitionEnterEndedListenerComponent),
        typeof(TransitionEnterStartedComponent),
        typeof(TransitionEnterStartedListenerComponent),
        typeof(TransitionExitEndedComponent),
        typeof(TransitionExitEndedListenerComponent),
        typeof(TransitionExitStartedComponent),
        typeof(TransitionExitStartedListenerComponent)
    };
}
