/*
 * Turns scene commands into camera-covered scene transitions. Adding a SceneCommand entity
 * triggers OnSceneCommandAdded at once through the group event; it records the target scene and
 * transition, then destroys the command. Change, Push and Pop start TransitionExit, which blocks
 * input and plays the camera exit. Its callback swaps scenes through the scene service, and the
 * service's callback runs TransitionEnter to clear triggers and play the camera enter. Progress is
 * mirrored on the unique sceneTransition entity by four flags, and prevScene remembers only one
 * earlier scene, so a second Push overwrites it.
 */
using CatQuest;
using CatQuest.Data;
using Entitas;
using System;

public class SceneManagementServiceSystem : IInitializeSystem
{
    private readonly FrameworkContext frameworkContext;
    private readonly IGroup<FrameworkEntity> sceneCommands;
    private ISceneManagementService sceneManagementService;
    private ICameraService cameraService;
    private SceneData scene;
    private SceneData prevScene;
    private SceneCommand command;
    private CameraTransitionData transition;
    public SceneManagementServiceSystem(Contexts contexts)
    {
        frameworkContext = contexts.framework;
        sceneCommands = frameworkContext.GetGroup(FrameworkMatcher.SceneCommand);
        // The group event runs synchronously at the moment the component is added, not in a later
        // reactive pass.
        sceneCommands.OnEntityAdded += OnSceneCommandAdded;
    }
    public void Initialize()
    {
        sceneManagementService = frameworkContext.sceneManagementService.value;
        cameraService = frameworkContext.cameraService.value;
        // Creates the unique scene transition entity that the flag updates below depend on, with
        // progress 0.
        Contexts.sharedInstance.framework.SetSceneTransition(0);
    }
    private void OnSceneCommandAdded(IGroup<FrameworkEntity> group, FrameworkEntity entity, int index, IComponent component)
    {
        // Kept in a field because OnTransitionExitEnded reads it once the camera finishes; a
        // command arriving mid-transition overwrites it.
        command = entity.sceneCommand.sceneCommand;
        switch (command)
        {
            case SceneCommand.Bootstrap:
                // Bootstrap only records the current scene: no transition, no load.
                scene = entity.sceneCommand.sceneData;
                break;
            case SceneCommand.Change:
                OnChangeSceneCommandAdded(entity);
                break;
            case SceneCommand.Push:
                OnPushSceneCommandAdded(entity);
                break;
            case SceneCommand.Pop:
                OnPopSceneCommandAdded(entity);
                break;
            case SceneCommand.Reset:
                OnResetSceneCommandAdded(entity);
                break;
        }
        // Every command entity is destroyed after dispatch, so each command is handled once.
        entity.Destroy();
    }
    private void OnChangeSceneCommandAdded(FrameworkEntity entity)
    {
        // Change replaces the whole scene stack, so nothing remains to pop back to.
        prevScene = null;
        scene = entity.sceneCommand.sceneData;
        transition = entity.sceneCommand.cameraTransitionData;
        TransitionExit();
    }
    private void OnPushSceneCommandAdded(FrameworkEntity entity)
    {
        // Remembers the current scene so that Pop or Reset can return to it.
        prevScene = scene;
        scene = entity.sceneCommand.sceneData;
        transition = entity.sceneCommand.cameraTransitionData;
        TransitionExit();
    }
    private void OnPopSceneCommandAdded(FrameworkEntity entity)
    {
        // If nothing was pushed, prevScene is null, so scene becomes null here.
        scene = prevScene;
        prevScene = null;
        transition = entity.sceneCommand.cameraTransitionData;
        TransitionExit();
    }
    private void OnResetSceneCommandAdded(FrameworkEntity entity)
    {
        // Reset undoes a push at once, with no camera transition or input block, and does nothing
        // when no scene was pushed.
        if (prevScene != null)
        {
            scene = prevScene;
            prevScene = null;
            // A null callback means TransitionEnter does not run for a reset.
            sceneManagementService.PopScene(null);
            Contexts.sharedInstance.worldGrid.CreatePopGridStateCommand();
        }
    }
    private void TransitionExit()
    {
        // Input is pushed to None for the camera exit; OnTransitionExitEnded pops it again.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
        ResetSceneTransitionProgress();
        cameraService.TransitionExit(transition, OnTransitionExitEnded, true);
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted = true;
    }
    private void OnTransitionExitEnded()
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
        // Collects garbage after the exit and before the next scene load starts.
        GC.Collect();
        switch (command)
        {
            case SceneCommand.Change:
                // Only Change, Push and Pop reach this switch, because Bootstrap and Reset never
                // call TransitionExit.
                sceneManagementService.ChangeScene(scene.sceneName, TransitionEnter);
                break;
            case SceneCommand.Push:
                sceneManagementService.PushScene(scene.sceneName, TransitionEnter);
                // The world grid state is pushed and popped in step with the scene stack.
                Contexts.sharedInstance.worldGrid.CreatePushGridStateCommand();
                break;
            case SceneCommand.Pop:
                sceneManagementService.PopScene(TransitionEnter);
                Contexts.sharedInstance.worldGrid.CreatePopGridStateCommand();
                break;
        }
        // The scene service works in coroutines, so this flag is set while loading is still under
        // way.
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitEnded = true;        
    }
    private void TransitionEnter()
    {
        // Resets and destroys every Trigger entity present at this point, after the new scene has
        // been loaded and activated.
        foreach (var entity in Contexts.sharedInstance.game.GetEntities(GameMatcher.Trigger))
        {
            entity.trigger.value.Reset();
            entity.Destroy();
        }
        ResetSceneTransitionProgress();
        cameraService.TransitionEnter(transition, OnTransitionEnterEnded);
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterStarted = true;
    }
    private void OnTransitionEnterEnded()
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterEnded = true;
    }
    private void ResetSceneTransitionProgress()
    {
        // Cleared before each phase, so listeners see progress 0 with all four flags false before
        // the matching Started flag is set.
        Contexts.sharedInstance.framework.sceneTransition.progress = 0;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitStarted = false;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionExitEnded = false;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterStarted = false;
        Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterEnded = false;
    }
}
