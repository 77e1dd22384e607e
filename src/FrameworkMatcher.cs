/// <summary>
/// Hands out one matcher per Framework component, each built on first read, cached in a static
/// field and matching entities that have that single component index. The 25 indices run from 0 to
/// 24 in alphabetical order of the property names, which fits the component total of 25 that
/// FrameworkContext passes to its base. CreateMatcher builds every cached matcher and attaches the
/// component names, while the AllOf and AnyOf helpers forward to the Entitas builders for compound
/// queries. FrameworkContext's accessors feed ten of these properties to GetGroup.
/// </summary>
public sealed class FrameworkMatcher {

    /// <summary>
    /// Each field stays null until its property is first read; being static, the cached matcher is
    /// shared by every FrameworkContext instance.
    /// </summary>
    static Entitas.IMatcher<FrameworkEntity> _matcherBehaviorTreeControllerPool;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraService;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraShakeCommand;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraStartConstantShakeCommmand;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraStopConstantShakeCommmand;
    static Entitas.IMatcher<FrameworkEntity> _matcherCameraTransitionData;
    static Entitas.IMatcher<FrameworkEntity> _matcherFeatures;
    static Entitas.IMatcher<FrameworkEntity> _matcherFileSystemService;
    static Entitas.IMatcher<FrameworkEntity> _matcherGameObjectPoolService;
    static Entitas.IMatcher<FrameworkEntity> _matcherParticleSystemService;
    static Entitas.IMatcher<FrameworkEntity> _matcherPlayParticleSystemPresetCommand;
    static Entitas.IMatcher<FrameworkEntity> _matcherSavedSettings;
    static Entitas.IMatcher<FrameworkEntity> _matcherSceneCommand;
    static Entitas.IMatcher<FrameworkEntity> _matcherSceneManagementService;
    static Entitas.IMatcher<FrameworkEntity> _matcherSceneTransition;
    static Entitas.IMatcher<FrameworkEntity> _matcherSceneType;
    static Entitas.IMatcher<FrameworkEntity> _matcherTimeService;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterEnded;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterEndedListener;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterStarted;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionEnterStartedListener;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitEnded;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitEndedListener;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitStarted;
    static Entitas.IMatcher<FrameworkEntity> _matcherTransitionExitStartedListener;

    /// <summary>
    /// Builds a matcher that requires exactly the one component index given.
    /// </summary>
    static Entitas.IMatcher<FrameworkEntity> CreateMatcher(int index) {
        // The cast reaches the concrete Matcher type so that componentNames can be assigned, which
        // the returned interface alone does not allow here.
        var matcher = (Entitas.Matcher<FrameworkEntity>)Entitas.Matcher<FrameworkEntity>.AllOf(index);
        // With the names attached, the matcher can describe itself by component name instead of by
        // raw index, for example in exception text.
        matcher.componentNames = FrameworkComponentsLookup.componentNames;
        return matcher;
    }

    /// <summary>
    /// Index 0; the null check builds the matcher on the first read, and every later read returns
    /// that same cached instance.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> BehaviorTreeControllerPool {
        get {
            if (_matcherBehaviorTreeControllerPool == null) {
                _matcherBehaviorTreeControllerPool = CreateMatcher(0);
            }

            return _matcherBehaviorTreeControllerPool;
        }
    }

    /// <summary>
    /// Index 1, the key FrameworkContext uses to find its single CameraService entity.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> CameraService {
        get {
            if (_matcherCameraService == null) {
                _matcherCameraService = CreateMatcher(1);
            }

            return _matcherCameraService;
        }
    }

    /// <summary>
    /// Index 2; FrameworkContext has no single-entity accessors for it, so nothing here limits how
    /// many entities match.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> CameraShakeCommand {
        get {
            if (_matcherCameraShakeCommand == null) {
                _matcherCameraShakeCommand = CreateMatcher(2);
            }

            return _matcherCameraShakeCommand;
        }
    }

    /// <summary>
    /// Index 3; example: AllOf(CameraStartConstantShakeCommmand, CameraStopConstantShakeCommmand)
    /// matches only entities with both indices 3 and 4.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> CameraStartConstantShakeCommmand {
        get {
            if (_matcherCameraStartConstantShakeCommmand == null) {
                _matcherCameraStartConstantShakeCommmand = CreateMatcher(3);
            }

            return _matcherCameraStartConstantShakeCommmand;
        }
    }

    /// <summary>
    /// Index 4, the next name in alphabetical order after index 3.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> CameraStopConstantShakeCommmand {
        get {
            if (_matcherCameraStopConstantShakeCommmand == null) {
                _matcherCameraStopConstantShakeCommmand = CreateMatcher(4);
            }

            return _matcherCameraStopConstantShakeCommmand;
        }
    }

    /// <summary>
    /// Index 5; it is among the fifteen indices (0, 2 to 5, 10, 12, 17 to 24) without an accessor
    /// set in FrameworkContext.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> CameraTransitionData {
        get {
            if (_matcherCameraTransitionData == null) {
                _matcherCameraTransitionData = CreateMatcher(5);
            }

            return _matcherCameraTransitionData;
        }
    }

    /// <summary>
    /// Index 6, used by featuresEntity in FrameworkContext.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> Features {
        get {
            if (_matcherFeatures == null) {
                _matcherFeatures = CreateMatcher(6);
            }

            return _matcherFeatures;
        }
    }

    /// <summary>
    /// Index 7, used by fileSystemServiceEntity.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> FileSystemService {
        get {
            if (_matcherFileSystemService == null) {
                _matcherFileSystemService = CreateMatcher(7);
            }

            return _matcherFileSystemService;
        }
    }

    /// <summary>
    /// Index 8, used by gameObjectPoolServiceEntity.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> GameObjectPoolService {
        get {
            if (_matcherGameObjectPoolService == null) {
                _matcherGameObjectPoolService = CreateMatcher(8);
            }

            return _matcherGameObjectPoolService;
        }
    }

    /// <summary>
    /// Index 9, used by particleSystemServiceEntity.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> ParticleSystemService {
        get {
            if (_matcherParticleSystemService == null) {
                _matcherParticleSystemService = CreateMatcher(9);
            }

            return _matcherParticleSystemService;
        }
    }

    /// <summary>
    /// Index 10, between ParticleSystemService and SavedSettings in the alphabetical sequence.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> PlayParticleSystemPresetCommand {
        get {
            if (_matcherPlayParticleSystemPresetCommand == null) {
                _matcherPlayParticleSystemPresetCommand = CreateMatcher(10);
            }

            return _matcherPlayParticleSystemPresetCommand;
        }
    }

    /// <summary>
    /// Index 11, used by savedSettingsEntity through the FrameworkMatcher prefix.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> SavedSettings {
        get {
            if (_matcherSavedSettings == null) {
                _matcherSavedSettings = CreateMatcher(11);
            }

            return _matcherSavedSettings;
        }
    }

    /// <summary>
    /// Index 12; no accessor set in FrameworkContext uses it.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> SceneCommand {
        get {
            if (_matcherSceneCommand == null) {
                _matcherSceneCommand = CreateMatcher(12);
            }

            return _matcherSceneCommand;
        }
    }

    /// <summary>
    /// Index 13, used by sceneManagementServiceEntity.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> SceneManagementService {
        get {
            if (_matcherSceneManagementService == null) {
                _matcherSceneManagementService = CreateMatcher(13);
            }

            return _matcherSceneManagementService;
        }
    }

    /// <summary>
    /// Index 14, used by sceneTransitionEntity, whose component is set from a float progress.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> SceneTransition {
        get {
            if (_matcherSceneTransition == null) {
                _matcherSceneTransition = CreateMatcher(14);
            }

            return _matcherSceneTransition;
        }
    }

    /// <summary>
    /// Index 15, used by sceneTypeEntity.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> SceneType {
        get {
            if (_matcherSceneType == null) {
                _matcherSceneType = CreateMatcher(15);
            }

            return _matcherSceneType;
        }
    }

    /// <summary>
    /// Index 16, used by timeServiceEntity; it is the highest index that the context's accessors
    /// use.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TimeService {
        get {
            if (_matcherTimeService == null) {
                _matcherTimeService = CreateMatcher(16);
            }

            return _matcherTimeService;
        }
    }

    /// <summary>
    /// Index 17; indices 17 to 24 pair each transition component with a Listener component at the
    /// next index.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterEnded {
        get {
            if (_matcherTransitionEnterEnded == null) {
                _matcherTransitionEnterEnded = CreateMatcher(17);
            }

            return _matcherTransitionEnterEnded;
        }
    }

    /// <summary>
    /// Index 18, the Listener partner of index 17.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterEndedListener {
        get {
            if (_matcherTransitionEnterEndedListener == null) {
                _matcherTransitionEnterEndedListener = CreateMatcher(18);
            }

            return _matcherTransitionEnterEndedListener;
        }
    }

    /// <summary>
    /// Index 19; example: AnyOf(TransitionEnterStarted, TransitionExitStarted) matches entities
    /// with index 19, index 23 or both.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterStarted {
        get {
            if (_matcherTransitionEnterStarted == null) {
                _matcherTransitionEnterStarted = CreateMatcher(19);
            }

            return _matcherTransitionEnterStarted;
        }
    }

    /// <summary>
    /// Index 20, the Listener partner of index 19.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionEnterStartedListener {
        get {
            if (_matcherTransitionEnterStartedListener == null) {
                _matcherTransitionEnterStartedListener = CreateMatcher(20);
            }

            return _matcherTransitionEnterStartedListener;
        }
    }

    /// <summary>
    /// Index 21, the exit-side counterpart of index 17.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionExitEnded {
        get {
            if (_matcherTransitionExitEnded == null) {
                _matcherTransitionExitEnded = CreateMatcher(21);
            }

            return _matcherTransitionExitEnded;
        }
    }

    /// <summary>
    /// Index 22, the Listener partner of index 21.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionExitEndedListener {
        get {
            if (_matcherTransitionExitEndedListener == null) {
                _matcherTransitionExitEndedListener = CreateMatcher(22);
            }

            return _matcherTransitionExitEndedListener;
        }
    }

    /// <summary>
    /// Index 23, the exit-side counterpart of index 19.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionExitStarted {
        get {
            if (_matcherTransitionExitStarted == null) {
                _matcherTransitionExitStarted = CreateMatcher(23);
            }

            return _matcherTransitionExitStarted;
        }
    }

    /// <summary>
    /// Index 24, the highest index, so FrameworkContext's total of 25 components covers every
    /// matcher here.
    /// </summary>
    public static Entitas.IMatcher<FrameworkEntity> TransitionExitStartedListener {
        get {
            if (_matcherTransitionExitStartedListener == null) {
                _matcherTransitionExitStartedListener = CreateMatcher(24);
            }

            return _matcherTransitionExitStartedListener;
        }
    }

    /// <summary>
    /// Forwards to Entitas without the componentNames step that CreateMatcher performs; e.g.
    /// AllOf(1, 16) matches entities having both the CameraService and TimeService indices.
    /// </summary>
    public static Entitas.IAllOfMatcher<FrameworkEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<FrameworkEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines the indices of the given matchers, so AllOf(SceneTransition, SceneType) requires
    /// both index 14 and index 15.
    /// </summary>
    public static Entitas.IAllOfMatcher<FrameworkEntity> AllOf(params Entitas.IMatcher<FrameworkEntity>[] matchers) {
        return Entitas.Matcher<FrameworkEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Raw-index form: AnyOf(17, 21) matches an entity with TransitionEnterEnded,
    /// TransitionExitEnded or both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<FrameworkEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<FrameworkEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher form of AnyOf: AnyOf(SceneCommand, SceneTransition) matches an entity with index 12,
    /// index 14 or both.
    /// </summary>
    public static Entitas.IAnyOfMatcher<FrameworkEntity> AnyOf(params Entitas.IMatcher<FrameworkEntity>[] matchers) {
        return Entitas.Matcher<FrameworkEntity>.AnyOf(matchers);
    }
}
