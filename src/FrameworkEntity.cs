/*
 * Gives typed access to every component a framework-context entity can carry. Data components get
 * a getter, a has-check and Add, Replace and Remove methods; flag components get a bool property;
 * transition listener components also get helpers that add or drop one listener at a time. Every
 * write goes through Entitas, so it fires the entity's component events and keeps groups,
 * collectors and entity indexes current. Component instances come from per-index pools and are
 * reused after removal, so none should be held after it is replaced or removed.
 */
using BehaviorDesigner.Runtime;
using CatQuest.Data;
using Com.LuisPedroFonseca.ProCamera2D;
using Gardaro.Framework.FileSystem;
using UnityEngine;

/// <summary>
/// Entity type for the framework context. Each component is addressed by its index from
/// FrameworkComponentsLookup, and every accessor below goes through that index. Getters cast
/// without checking, so test hasX before reading x.
/// </summary>
public sealed class FrameworkEntity : Entitas.Entity {

    /// <summary>
    /// The cast expects the component at this index to be a BehaviorTreeControllerPoolComponent,
    /// which Add and Replace below always store.
    /// </summary>
    public BehaviorTreeControllerPoolComponent behaviorTreeControllerPool { get { return (BehaviorTreeControllerPoolComponent)GetComponent(FrameworkComponentsLookup.BehaviorTreeControllerPool); } }
    public bool hasBehaviorTreeControllerPool { get { return HasComponent(FrameworkComponentsLookup.BehaviorTreeControllerPool); } }

    /// <summary>
    /// Both fields are set before AddComponent, so anything reacting to the add never sees a
    /// half-filled component. ContextsExtensions looks framework entities up by ExternalBehavior
    /// through an index named after this component, so two entities should not share one. Fails if
    /// the entity already has the component; use Replace instead.
    /// </summary>
    public void AddBehaviorTreeControllerPool(ExternalBehavior newExternalBehavior, BehaviorTreeControllerPool newPool) {
        var index = FrameworkComponentsLookup.BehaviorTreeControllerPool;
        // CreateComponent returns a pooled instance when one is free, otherwise a new one. Both
        // fields are overwritten, so values from an earlier use never leak through.
        var component = (BehaviorTreeControllerPoolComponent)CreateComponent(index, typeof(BehaviorTreeControllerPoolComponent));
        component.externalBehavior = newExternalBehavior;
        component.pool = newPool;
        AddComponent(index, component);
    }

    /// <summary>
    /// Adds the component when missing. Otherwise it swaps in the new instance and returns the old
    /// one to the pool, so a kept reference to the old instance may later hold another entity's
    /// data.
    /// </summary>
    public void ReplaceBehaviorTreeControllerPool(ExternalBehavior newExternalBehavior, BehaviorTreeControllerPool newPool) {
        var index = FrameworkComponentsLookup.BehaviorTreeControllerPool;
        var component = (BehaviorTreeControllerPoolComponent)CreateComponent(index, typeof(BehaviorTreeControllerPoolComponent));
        component.externalBehavior = newExternalBehavior;
        component.pool = newPool;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Fails if the component is absent. The removed instance goes back to the pool.
    /// </summary>
    public void RemoveBehaviorTreeControllerPool() {
        RemoveComponent(FrameworkComponentsLookup.BehaviorTreeControllerPool);
    }

    public CameraServiceComponent cameraService { get { return (CameraServiceComponent)GetComponent(FrameworkComponentsLookup.CameraService); } }
    public bool hasCameraService { get { return HasComponent(FrameworkComponentsLookup.CameraService); } }

    /// <summary>
    /// Stores the service reference exactly as given; null is not rejected.
    /// </summary>
    public void AddCameraService(ICameraService newValue) {
        var index = FrameworkComponentsLookup.CameraService;
        var component = (CameraServiceComponent)CreateComponent(index, typeof(CameraServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the reference only; nothing here stops or disposes the previous service object.
    /// </summary>
    public void ReplaceCameraService(ICameraService newValue) {
        var index = FrameworkComponentsLookup.CameraService;
        var component = (CameraServiceComponent)CreateComponent(index, typeof(CameraServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    /// <summary>
    /// Detaches the service from the entity without touching the service itself.
    /// </summary>
    public void RemoveCameraService() {
        RemoveComponent(FrameworkComponentsLookup.CameraService);
    }

    public CameraShakeCommandComponent cameraShakeCommand { get { return (CameraShakeCommandComponent)GetComponent(FrameworkComponentsLookup.CameraShakeCommand); } }
    public bool hasCameraShakeCommand { get { return HasComponent(FrameworkComponentsLookup.CameraShakeCommand); } }

    /// <summary>
    /// Holds one shake preset per entity. A second Add before removal fails, so repeated shakes on
    /// one entity must go through Replace.
    /// </summary>
    public void AddCameraShakeCommand(ShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraShakeCommand;
        var component = (CameraShakeCommandComponent)CreateComponent(index, typeof(CameraShakeCommandComponent));
        component.preset = newPreset;
        AddComponent(index, component);
    }

    /// <summary>
    /// On an entity that already holds a shake command, this overwrites the preset and raises a
    /// replace event instead of an add.
    /// </summary>
    public void ReplaceCameraShakeCommand(ShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraShakeCommand;
        var component = (CameraShakeCommandComponent)CreateComponent(index, typeof(CameraShakeCommandComponent));
        component.preset = newPreset;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraShakeCommand() {
        RemoveComponent(FrameworkComponentsLookup.CameraShakeCommand);
    }

    public CameraStartConstantShakeCommmandComponent cameraStartConstantShakeCommmand { get { return (CameraStartConstantShakeCommmandComponent)GetComponent(FrameworkComponentsLookup.CameraStartConstantShakeCommmand); } }
    public bool hasCameraStartConstantShakeCommmand { get { return HasComponent(FrameworkComponentsLookup.CameraStartConstantShakeCommmand); } }

    /// <summary>
    /// Constant shake has separate start and stop components, so starting and stopping are two
    /// different commands.
    /// </summary>
    public void AddCameraStartConstantShakeCommmand(ConstantShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraStartConstantShakeCommmand;
        var component = (CameraStartConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStartConstantShakeCommmandComponent));
        component.preset = newPreset;
        AddComponent(index, component);
    }

    public void ReplaceCameraStartConstantShakeCommmand(ConstantShakePreset newPreset) {
        var index = FrameworkComponentsLookup.CameraStartConstantShakeCommmand;
        var component = (CameraStartConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStartConstantShakeCommmandComponent));
        component.preset = newPreset;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraStartConstantShakeCommmand() {
        RemoveComponent(FrameworkComponentsLookup.CameraStartConstantShakeCommmand);
    }

    public CameraStopConstantShakeCommmandComponent cameraStopConstantShakeCommmand { get { return (CameraStopConstantShakeCommmandComponent)GetComponent(FrameworkComponentsLookup.CameraStopConstantShakeCommmand); } }
    public bool hasCameraStopConstantShakeCommmand { get { return HasComponent(FrameworkComponentsLookup.CameraStopConstantShakeCommmand); } }

    /// <summary>
    /// duration is stored unchecked, so zero, negative or NaN values pass through as given.
    /// </summary>
    public void AddCameraStopConstantShakeCommmand(float newDuration) {
        var index = FrameworkComponentsLookup.CameraStopConstantShakeCommmand;
        var component = (CameraStopConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStopConstantShakeCommmandComponent));
        component.duration = newDuration;
        AddComponent(index, component);
    }

    public void ReplaceCameraStopConstantShakeCommmand(float newDuration) {
        var index = FrameworkComponentsLookup.CameraStopConstantShakeCommmand;
        var component = (CameraStopConstantShakeCommmandComponent)CreateComponent(index, typeof(CameraStopConstantShakeCommmandComponent));
        component.duration = newDuration;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraStopConstantShakeCommmand() {
        RemoveComponent(FrameworkComponentsLookup.CameraStopConstantShakeCommmand);
    }

    public CameraTransitionDataComponent cameraTransitionData { get { return (CameraTransitionDataComponent)GetComponent(FrameworkComponentsLookup.CameraTransitionData); } }
    public bool hasCameraTransitionData { get { return HasComponent(FrameworkComponentsLookup.CameraTransitionData); } }

    /// <summary>
    /// The transition data object is kept by reference. Later edits to that object show through
    /// this component without raising any event.
    /// </summary>
    public void AddCameraTransitionData(CatQuest.Data.CameraTransitionData newValue) {
        var index = FrameworkComponentsLookup.CameraTransitionData;
        var component = (CameraTransitionDataComponent)CreateComponent(index, typeof(CameraTransitionDataComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceCameraTransitionData(CatQuest.Data.CameraTransitionData newValue) {
        var index = FrameworkComponentsLookup.CameraTransitionData;
        var component = (CameraTransitionDataComponent)CreateComponent(index, typeof(CameraTransitionDataComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveCameraTransitionData() {
        RemoveComponent(FrameworkComponentsLookup.CameraTransitionData);
    }

    public FeaturesComponent features { get { return (FeaturesComponent)GetComponent(FrameworkComponentsLookup.Features); } }
    public bool hasFeatures { get { return HasComponent(FrameworkComponentsLookup.Features); } }

    public void AddFeatures(Features newValue) {
        var index = FrameworkComponentsLookup.Features;
        var component = (FeaturesComponent)CreateComponent(index, typeof(FeaturesComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replacing fires the entity's replace event, so a collector triggered on this component picks
    /// the entity up again even if the same Features value is passed.
    /// </summary>
    public void ReplaceFeatures(Features newValue) {
        var index = FrameworkComponentsLookup.Features;
        var component = (FeaturesComponent)CreateComponent(index, typeof(FeaturesComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFeatures() {
        RemoveComponent(FrameworkComponentsLookup.Features);
    }

    public FileSystemServiceComponent fileSystemService { get { return (FileSystemServiceComponent)GetComponent(FrameworkComponentsLookup.FileSystemService); } }
    public bool hasFileSystemService { get { return HasComponent(FrameworkComponentsLookup.FileSystemService); } }

    /// <summary>
    /// The file system is stored by reference and shared with whatever else holds it.
    /// </summary>
    public void AddFileSystemService(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        var index = FrameworkComponentsLookup.FileSystemService;
        var component = (FileSystemServiceComponent)CreateComponent(index, typeof(FileSystemServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceFileSystemService(Gardaro.Framework.FileSystem.IFileSystem newValue) {
        var index = FrameworkComponentsLookup.FileSystemService;
        var component = (FileSystemServiceComponent)CreateComponent(index, typeof(FileSystemServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveFileSystemService() {
        RemoveComponent(FrameworkComponentsLookup.FileSystemService);
    }

    public GameObjectPoolServiceComponent gameObjectPoolService { get { return (GameObjectPoolServiceComponent)GetComponent(FrameworkComponentsLookup.GameObjectPoolService); } }
    public bool hasGameObjectPoolService { get { return HasComponent(FrameworkComponentsLookup.GameObjectPoolService); } }

    /// <summary>
    /// Service slots hold interface references, so any implementation of the interface can be
    /// stored.
    /// </summary>
    public void AddGameObjectPoolService(IGameObjectPoolService newValue) {
        var index = FrameworkComponentsLookup.GameObjectPoolService;
        var component = (GameObjectPoolServiceComponent)CreateComponent(index, typeof(GameObjectPoolServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceGameObjectPoolService(IGameObjectPoolService newValue) {
        var index = FrameworkComponentsLookup.GameObjectPoolService;
        var component = (GameObjectPoolServiceComponent)CreateComponent(index, typeof(GameObjectPoolServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveGameObjectPoolService() {
        RemoveComponent(FrameworkComponentsLookup.GameObjectPoolService);
    }

    public ParticleSystemServiceComponent particleSystemService { get { return (ParticleSystemServiceComponent)GetComponent(FrameworkComponentsLookup.ParticleSystemService); } }
    public bool hasParticleSystemService { get { return HasComponent(FrameworkComponentsLookup.ParticleSystemService); } }

    /// <summary>
    /// Only one particle-system service can sit on an entity. A second Add fails, so swapping
    /// services needs Replace.
    /// </summary>
    public void AddParticleSystemService(IParticleSystemService newValue) {
        var index = FrameworkComponentsLookup.ParticleSystemService;
        var component = (ParticleSystemServiceComponent)CreateComponent(index, typeof(ParticleSystemServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceParticleSystemService(IParticleSystemService newValue) {
        var index = FrameworkComponentsLookup.ParticleSystemService;
        var component = (ParticleSystemServiceComponent)CreateComponent(index, typeof(ParticleSystemServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveParticleSystemService() {
        RemoveComponent(FrameworkComponentsLookup.ParticleSystemService);
    }

    public PlayParticleSystemPresetCommandComponent playParticleSystemPresetCommand { get { return (PlayParticleSystemPresetCommandComponent)GetComponent(FrameworkComponentsLookup.PlayParticleSystemPresetCommand); } }
    public bool hasPlayParticleSystemPresetCommand { get { return HasComponent(FrameworkComponentsLookup.PlayParticleSystemPresetCommand); } }

    /// <summary>
    /// Holds one preset. As with the camera commands, only one play command can sit on an entity at
    /// a time.
    /// </summary>
    public void AddPlayParticleSystemPresetCommand(ParticleSystemPreset newPreset) {
        var index = FrameworkComponentsLookup.PlayParticleSystemPresetCommand;
        var component = (PlayParticleSystemPresetCommandComponent)CreateComponent(index, typeof(PlayParticleSystemPresetCommandComponent));
        component.preset = newPreset;
        AddComponent(index, component);
    }

    public void ReplacePlayParticleSystemPresetCommand(ParticleSystemPreset newPreset) {
        var index = FrameworkComponentsLookup.PlayParticleSystemPresetCommand;
        var component = (PlayParticleSystemPresetCommandComponent)CreateComponent(index, typeof(PlayParticleSystemPresetCommandComponent));
        component.preset = newPreset;
        ReplaceComponent(index, component);
    }

    public void RemovePlayParticleSystemPresetCommand() {
        RemoveComponent(FrameworkComponentsLookup.PlayParticleSystemPresetCommand);
    }

    public SavedSettingsComponent savedSettings { get { return (SavedSettingsComponent)GetComponent(FrameworkComponentsLookup.SavedSettings); } }
    public bool hasSavedSettings { get { return HasComponent(FrameworkComponentsLookup.SavedSettings); } }

    /// <summary>
    /// The SavedSettings object is kept by reference, not copied into the component.
    /// </summary>
    public void AddSavedSettings(SavedSettings newValue) {
        var index = FrameworkComponentsLookup.SavedSettings;
        var component = (SavedSettingsComponent)CreateComponent(index, typeof(SavedSettingsComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSavedSettings(SavedSettings newValue) {
        var index = FrameworkComponentsLookup.SavedSettings;
        var component = (SavedSettingsComponent)CreateComponent(index, typeof(SavedSettingsComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSavedSettings() {
        RemoveComponent(FrameworkComponentsLookup.SavedSettings);
    }

    public SceneCommandComponent sceneCommand { get { return (SceneCommandComponent)GetComponent(FrameworkComponentsLookup.SceneCommand); } }
    public bool hasSceneCommand { get { return HasComponent(FrameworkComponentsLookup.SceneCommand); } }

    /// <summary>
    /// All three fields are written before AddComponent, so a system reacting to the add reads the
    /// command, its scene data and its camera transition together.
    /// </summary>
    public void AddSceneCommand(SceneCommand newSceneCommand, SceneData newSceneData, CatQuest.Data.CameraTransitionData newCameraTransitionData) {
        var index = FrameworkComponentsLookup.SceneCommand;
        var component = (SceneCommandComponent)CreateComponent(index, typeof(SceneCommandComponent));
        component.sceneCommand = newSceneCommand;
        component.sceneData = newSceneData;
        component.cameraTransitionData = newCameraTransitionData;
        AddComponent(index, component);
    }

    /// <summary>
    /// Every field is set anew, and there is no way to change one alone, so pass the current values
    /// for any field that should stay.
    /// </summary>
    public void ReplaceSceneCommand(SceneCommand newSceneCommand, SceneData newSceneData, CatQuest.Data.CameraTransitionData newCameraTransitionData) {
        var index = FrameworkComponentsLookup.SceneCommand;
        var component = (SceneCommandComponent)CreateComponent(index, typeof(SceneCommandComponent));
        component.sceneCommand = newSceneCommand;
        component.sceneData = newSceneData;
        component.cameraTransitionData = newCameraTransitionData;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneCommand() {
        RemoveComponent(FrameworkComponentsLookup.SceneCommand);
    }

    public SceneManagementServiceComponent sceneManagementService { get { return (SceneManagementServiceComponent)GetComponent(FrameworkComponentsLookup.SceneManagementService); } }
    public bool hasSceneManagementService { get { return HasComponent(FrameworkComponentsLookup.SceneManagementService); } }

    /// <summary>
    /// Scene management is reached through this interface reference; Remove leaves the service
    /// object untouched.
    /// </summary>
    public void AddSceneManagementService(ISceneManagementService newValue) {
        var index = FrameworkComponentsLookup.SceneManagementService;
        var component = (SceneManagementServiceComponent)CreateComponent(index, typeof(SceneManagementServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSceneManagementService(ISceneManagementService newValue) {
        var index = FrameworkComponentsLookup.SceneManagementService;
        var component = (SceneManagementServiceComponent)CreateComponent(index, typeof(SceneManagementServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneManagementService() {
        RemoveComponent(FrameworkComponentsLookup.SceneManagementService);
    }

    public SceneTransitionComponent sceneTransition { get { return (SceneTransitionComponent)GetComponent(FrameworkComponentsLookup.SceneTransition); } }
    public bool hasSceneTransition { get { return HasComponent(FrameworkComponentsLookup.SceneTransition); } }

    /// <summary>
    /// progress is stored without clamping, so values outside any expected range pass through
    /// unchanged.
    /// </summary>
    public void AddSceneTransition(float newProgress) {
        var index = FrameworkComponentsLookup.SceneTransition;
        var component = (SceneTransitionComponent)CreateComponent(index, typeof(SceneTransitionComponent));
        component.progress = newProgress;
        AddComponent(index, component);
    }

    /// <summary>
    /// Updating progress each frame through Replace fires a replace event every time, waking each
    /// collector triggered on this component.
    /// </summary>
    public void ReplaceSceneTransition(float newProgress) {
        var index = FrameworkComponentsLookup.SceneTransition;
        var component = (SceneTransitionComponent)CreateComponent(index, typeof(SceneTransitionComponent));
        component.progress = newProgress;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneTransition() {
        RemoveComponent(FrameworkComponentsLookup.SceneTransition);
    }

    public SceneTypeComponent sceneType { get { return (SceneTypeComponent)GetComponent(FrameworkComponentsLookup.SceneType); } }
    public bool hasSceneType { get { return HasComponent(FrameworkComponentsLookup.SceneType); } }

    /// <summary>
    /// SceneType is stored as given, and Replace is the way to change it once present.
    /// </summary>
    public void AddSceneType(SceneType newValue) {
        var index = FrameworkComponentsLookup.SceneType;
        var component = (SceneTypeComponent)CreateComponent(index, typeof(SceneTypeComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceSceneType(SceneType newValue) {
        var index = FrameworkComponentsLookup.SceneType;
        var component = (SceneTypeComponent)CreateComponent(index, typeof(SceneTypeComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveSceneType() {
        RemoveComponent(FrameworkComponentsLookup.SceneType);
    }

    public TimeServiceComponent timeService { get { return (TimeServiceComponent)GetComponent(FrameworkComponentsLookup.TimeService); } }
    public bool hasTimeService { get { return HasComponent(FrameworkComponentsLookup.TimeService); } }

    /// <summary>
    /// The time service is kept by reference; this entity neither creates nor disposes it.
    /// </summary>
    public void AddTimeService(ITimeService newValue) {
        var index = FrameworkComponentsLookup.TimeService;
        var component = (TimeServiceComponent)CreateComponent(index, typeof(TimeServiceComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    public void ReplaceTimeService(ITimeService newValue) {
        var index = FrameworkComponentsLookup.TimeService;
        var component = (TimeServiceComponent)CreateComponent(index, typeof(TimeServiceComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTimeService() {
        RemoveComponent(FrameworkComponentsLookup.TimeService);
    }

    /// <summary>
    /// Shared fallback instance used whenever the pool is empty. The setter writes nothing into it,
    /// so sharing it across entities changes nothing it holds.
    /// </summary>
    static readonly TransitionEnterEndedComponent transitionEnterEndedComponent = new TransitionEnterEndedComponent();

    /// <summary>
    /// Flag component: true means the component is present, false means absent.
    /// </summary>
    public bool isTransitionEnterEnded {
        get { return HasComponent(FrameworkComponentsLookup.TransitionEnterEnded); }
        set {
            // Without this guard, setting true twice would fail in AddComponent and setting false
            // twice would fail in RemoveComponent. Setting the current value again raises no
            // event.
            if (value != isTransitionEnterEnded) {
                var index = FrameworkComponentsLookup.TransitionEnterEnded;
                if (value) {
                    // A pooled instance is reused when available, so once the pool holds one,
                    // toggling the flag allocates nothing.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionEnterEndedComponent;

                    AddComponent(index, component);
                } else {
                    // Removing pushes the instance to the pool, from which a later set to true may
                    // pop it again.
                    RemoveComponent(index);
                }
            }
        }
    }

    public TransitionEnterEndedListenerComponent transitionEnterEndedListener { get { return (TransitionEnterEndedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionEnterEndedListener); } }
    public bool hasTransitionEnterEndedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionEnterEndedListener); } }

    /// <summary>
    /// The list passed in becomes the component's own, not a copy. Later changes through the
    /// caller's reference alter the listeners without any event.
    /// </summary>
    public void AddTransitionEnterEndedListener(System.Collections.Generic.List<ITransitionEnterEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterEndedListener;
        var component = (TransitionEnterEndedListenerComponent)CreateComponent(index, typeof(TransitionEnterEndedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Even when the same list instance is passed again, a new component is created and a replace
    /// event fires. The single-listener helpers rely on this.
    /// </summary>
    public void ReplaceTransitionEnterEndedListener(System.Collections.Generic.List<ITransitionEnterEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterEndedListener;
        var component = (TransitionEnterEndedListenerComponent)CreateComponent(index, typeof(TransitionEnterEndedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionEnterEndedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionEnterEndedListener);
    }

    /// <summary>
    /// Appends to the listener list (creating it on the first listener), then replaces the
    /// component so that groups see the change.
    /// </summary>
    public void AddTransitionEnterEndedListener(ITransitionEnterEndedListener value) {
        var listeners = hasTransitionEnterEndedListener
            ? transitionEnterEndedListener.value
            : new System.Collections.Generic.List<ITransitionEnterEndedListener>();
        // There is no duplicate check, so a listener added twice is stored twice.
        listeners.Add(value);
        ReplaceTransitionEnterEndedListener(listeners);
    }

    /// <summary>
    /// The component must be present. With removeComponentWhenEmpty, the last listener removed
    /// takes the component with it.
    /// </summary>
    public void RemoveTransitionEnterEndedListener(ITransitionEnterEndedListener value, bool removeComponentWhenEmpty = true) {
        // Reading the getter fails when no listener component is present, so call this only after
        // at least one add.
        var listeners = transitionEnterEndedListener.value;
        // List.Remove drops only the first match. A listener added twice remains once; an unknown
        // listener leaves the list as it was, but a replace still fires when the list is not
        // empty.
        listeners.Remove(value);
        // For example, removing the only listener with the default flag leaves Count 0 and removes
        // the component; with false, the empty list stays attached.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionEnterEndedListener();
        } else {
            ReplaceTransitionEnterEndedListener(listeners);
        }
    }

    /// <summary>
    /// Fallback used when this flag's pool is empty. It may sit on several entities at once because
    /// nothing is ever written into it.
    /// </summary>
    static readonly TransitionEnterStartedComponent transitionEnterStartedComponent = new TransitionEnterStartedComponent();

    /// <summary>
    /// Reading is a HasComponent check. Assigning true adds the flag and false removes it, each
    /// raising the matching add or remove event.
    /// </summary>
    public bool isTransitionEnterStarted {
        get { return HasComponent(FrameworkComponentsLookup.TransitionEnterStarted); }
        set {
            // Compares with the current state first, so assigning the same value again neither
            // fails nor raises an event.
            if (value != isTransitionEnterStarted) {
                var index = FrameworkComponentsLookup.TransitionEnterStarted;
                if (value) {
                    // Each component index has its own pool, so instances of other flags are never
                    // handed out here.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionEnterStartedComponent;

                    AddComponent(index, component);
                } else {
                    // Goes through RemoveComponent, so groups that match on this flag drop the
                    // entity at once.
                    RemoveComponent(index);
                }
            }
        }
    }

    public TransitionEnterStartedListenerComponent transitionEnterStartedListener { get { return (TransitionEnterStartedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionEnterStartedListener); } }
    public bool hasTransitionEnterStartedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionEnterStartedListener); } }

    /// <summary>
    /// Takes a whole list at once, by reference. The single-listener overload below creates the
    /// list itself when needed.
    /// </summary>
    public void AddTransitionEnterStartedListener(System.Collections.Generic.List<ITransitionEnterStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterStartedListener;
        var component = (TransitionEnterStartedListenerComponent)CreateComponent(index, typeof(TransitionEnterStartedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replace also works when the component is absent, which is how the single-listener add
    /// creates it on first use.
    /// </summary>
    public void ReplaceTransitionEnterStartedListener(System.Collections.Generic.List<ITransitionEnterStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionEnterStartedListener;
        var component = (TransitionEnterStartedListenerComponent)CreateComponent(index, typeof(TransitionEnterStartedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionEnterStartedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionEnterStartedListener);
    }

    /// <summary>
    /// Appends to the listener list (creating it on the first listener), then replaces the
    /// component so that groups see the change.
    /// </summary>
    public void AddTransitionEnterStartedListener(ITransitionEnterStartedListener value) {
        // With no component yet, a new empty list is made. Otherwise the existing list grows in
        // place, so any other holder of that list sees the new entry.
        var listeners = hasTransitionEnterStartedListener
            ? transitionEnterStartedListener.value
            : new System.Collections.Generic.List<ITransitionEnterStartedListener>();
        listeners.Add(value);
        ReplaceTransitionEnterStartedListener(listeners);
    }

    /// <summary>
    /// The component must be present. With removeComponentWhenEmpty, the last listener removed
    /// takes the component with it.
    /// </summary>
    public void RemoveTransitionEnterStartedListener(ITransitionEnterStartedListener value, bool removeComponentWhenEmpty = true) {
        // The getter is read first, so calling this on an entity with no listener component fails
        // before anything is removed.
        var listeners = transitionEnterStartedListener.value;
        listeners.Remove(value);
        // For example, with listeners A and B, removing A leaves Count 1, so the component is
        // replaced with a list holding B and stays.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionEnterStartedListener();
        } else {
            ReplaceTransitionEnterStartedListener(listeners);
        }
    }

    /// <summary>
    /// Pool fallback for the exit-ended flag; it carries no per-entity data written by this class.
    /// </summary>
    static readonly TransitionExitEndedComponent transitionExitEndedComponent = new TransitionExitEndedComponent();

    /// <summary>
    /// Set to true to attach the flag and false to detach it. Reading never changes the entity.
    /// </summary>
    public bool isTransitionExitEnded {
        get { return HasComponent(FrameworkComponentsLookup.TransitionExitEnded); }
        set {
            // Both an already-set true and an already-clear false return here without touching the
            // entity.
            if (value != isTransitionExitEnded) {
                var index = FrameworkComponentsLookup.TransitionExitEnded;
                if (value) {
                    // Pops a recycled instance when the pool has one; otherwise the shared static
                    // instance is attached.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionExitEndedComponent;

                    AddComponent(index, component);
                } else {
                    // Removal returns the attached instance to the pool for later reuse.
                    RemoveComponent(index);
                }
            }
        }
    }

    public TransitionExitEndedListenerComponent transitionExitEndedListener { get { return (TransitionExitEndedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionExitEndedListener); } }
    public bool hasTransitionExitEndedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionExitEndedListener); } }

    /// <summary>
    /// Fails if the entity already has the listener component. The single-listener overload avoids
    /// that by going through Replace.
    /// </summary>
    public void AddTransitionExitEndedListener(System.Collections.Generic.List<ITransitionExitEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitEndedListener;
        var component = (TransitionExitEndedListenerComponent)CreateComponent(index, typeof(TransitionExitEndedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// The new component holds the given list itself, so the caller and the component share one
    /// list after this call.
    /// </summary>
    public void ReplaceTransitionExitEndedListener(System.Collections.Generic.List<ITransitionExitEndedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitEndedListener;
        var component = (TransitionExitEndedListenerComponent)CreateComponent(index, typeof(TransitionExitEndedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionExitEndedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionExitEndedListener);
    }

    /// <summary>
    /// Appends to the listener list (creating it on the first listener), then replaces the
    /// component so that groups see the change.
    /// </summary>
    public void AddTransitionExitEndedListener(ITransitionExitEndedListener value) {
        var listeners = hasTransitionExitEndedListener
            ? transitionExitEndedListener.value
            : new System.Collections.Generic.List<ITransitionExitEndedListener>();
        // Nothing stops the same listener from being stored twice here.
        listeners.Add(value);
        ReplaceTransitionExitEndedListener(listeners);
    }

    /// <summary>
    /// The component must be present. With removeComponentWhenEmpty, the last listener removed
    /// takes the component with it.
    /// </summary>
    public void RemoveTransitionExitEndedListener(ITransitionExitEndedListener value, bool removeComponentWhenEmpty = true) {
        // Fails when the entity has no exit-ended listener component, because the getter is read
        // before any check.
        var listeners = transitionExitEndedListener.value;
        // Removing a listener that was never added changes nothing in the list, yet the component
        // is still replaced below when the list is not empty.
        listeners.Remove(value);
        // For example, removing the last listener with removeComponentWhenEmpty set to false
        // replaces the component with an empty list, so hasTransitionExitEndedListener stays true.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionExitEndedListener();
        } else {
            ReplaceTransitionExitEndedListener(listeners);
        }
    }

    /// <summary>
    /// Shared instance for the exit-started flag, used only when the pool has nothing to pop.
    /// </summary>
    static readonly TransitionExitStartedComponent transitionExitStartedComponent = new TransitionExitStartedComponent();

    /// <summary>
    /// Presence of the component is the flag's whole value; there is no data to read.
    /// </summary>
    public bool isTransitionExitStarted {
        get { return HasComponent(FrameworkComponentsLookup.TransitionExitStarted); }
        set {
            // This equality check is what lets callers set the flag every frame without errors or
            // repeated events.
            if (value != isTransitionExitStarted) {
                var index = FrameworkComponentsLookup.TransitionExitStarted;
                if (value) {
                    // Pooled instances are preferred, so repeated set and clear cycles reuse the
                    // same objects.
                    var componentPool = GetComponentPool(index);
                    var component = componentPool.Count > 0
                            ? componentPool.Pop()
                            : transitionExitStartedComponent;

                    AddComponent(index, component);
                } else {
                    // Clearing the flag raises a remove event, so groups and collectors watching
                    // it are updated.
                    RemoveComponent(index);
                }
            }
        }
    }

    public TransitionExitStartedListenerComponent transitionExitStartedListener { get { return (TransitionExitStartedListenerComponent)GetComponent(FrameworkComponentsLookup.TransitionExitStartedListener); } }
    public bool hasTransitionExitStartedListener { get { return HasComponent(FrameworkComponentsLookup.TransitionExitStartedListener); } }

    /// <summary>
    /// Use this to attach a prepared list of listeners in one call. It fails if a listener
    /// component is already present.
    /// </summary>
    public void AddTransitionExitStartedListener(System.Collections.Generic.List<ITransitionExitStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitStartedListener;
        var component = (TransitionExitStartedListenerComponent)CreateComponent(index, typeof(TransitionExitStartedListenerComponent));
        component.value = newValue;
        AddComponent(index, component);
    }

    /// <summary>
    /// Replaces the whole listener list. Pass the stored list back after editing it so the change
    /// is announced.
    /// </summary>
    public void ReplaceTransitionExitStartedListener(System.Collections.Generic.List<ITransitionExitStartedListener> newValue) {
        var index = FrameworkComponentsLookup.TransitionExitStartedListener;
        var component = (TransitionExitStartedListenerComponent)CreateComponent(index, typeof(TransitionExitStartedListenerComponent));
        component.value = newValue;
        ReplaceComponent(index, component);
    }

    public void RemoveTransitionExitStartedListener() {
        RemoveComponent(FrameworkComponentsLookup.TransitionExitStartedListener);
    }

    /// <summary>
    /// Appends to the listener list (creating it on the first listener), then replaces the
    /// component so that groups see the change.
    /// </summary>
    public void AddTransitionExitStartedListener(ITransitionExitStartedListener value) {
        // The first call creates the list and the component together; later calls grow that same
        // list and replace the component around it.
        var listeners = hasTransitionExitStartedListener
            ? transitionExitStartedListener.value
            : new System.Collections.Generic.List<ITransitionExitStartedListener>();
        listeners.Add(value);
        ReplaceTransitionExitStartedListener(listeners);
    }

    /// <summary>
    /// The component must be present. With removeComponentWhenEmpty, the last listener removed
    /// takes the component with it.
    /// </summary>
    public void RemoveTransitionExitStartedListener(ITransitionExitStartedListener value, bool removeComponentWhenEmpty = true) {
        // The component must already exist; an empty entity fails here before the list is touched.
        var listeners = transitionExitStartedListener.value;
        listeners.Remove(value);
        // When the flag is false and the list empties, the component remains with zero listeners
        // instead of being removed.
        if (removeComponentWhenEmpty && listeners.Count == 0) {
            RemoveTransitionExitStartedListener();
        } else {
            ReplaceTransitionExitStartedListener(listeners);
        }
    }
}
