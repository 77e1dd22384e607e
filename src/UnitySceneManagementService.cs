/*
 * Changes scenes through Unity's SceneManager, keeping additively loaded scenes on a stack. Each
 * public call starts a coroutine, so the done callback fires frames later. Push hides the top
 * scene and loads the new one above it. Change loads the new scene and then unloads every stacked
 * scene. Pop unloads the top and reactivates the one beneath. Activation toggles each root
 * GameObject and notifies any SceneController on it, and the framework SceneType follows the
 * active scene.
 */
using CatQuest;
using CatQuest.Data;
using CatQuest.ScriptExtension;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnitySceneManagementService : MonoBehaviour, ISceneManagementService
{
    private Stack<Scene> stack = new Stack<Scene>();
    private List<Scene> scenesToUnload = new List<Scene>();
    private List<AsyncOperation> aoForUnloadScenes = new List<AsyncOperation>();
    private List<GameObject> rootGameObjects = new List<GameObject>(8);
    private FrameworkContext frameworkContext;
    public void Initialize(bool bootstrapmode)
    {
        // Outside bootstrap mode the scene already open becomes the base of the stack; in
        // bootstrap mode the stack starts empty until the first load.
        if (bootstrapmode == false)
        {
            var scene = SceneManager.GetActiveScene();
            stack.Push(scene);
            ActivateScene(scene);
        }
        // The coroutines use this context, so Initialize has to be called before any push, change
        // or pop.
        frameworkContext = Contexts.sharedInstance.framework;
    }
    public void PushScene(string sceneName, Action done)
    {
        StartCoroutine(_PushScene(sceneName, done));
    }
    public void PopScene(Action done)
    {
        StartCoroutine(_PopScene(done));
    }
    public void ChangeScene(string sceneName, Action done)
    {
        StartCoroutine(_ChangeScene(sceneName, done));
    }
    IEnumerator _LoadScene(string sceneName)
    {
        Debug.Log("start loading scene");
        var ao = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        // While activation is held back, Unity reports progress only up to 0.9, so progress / 0.9
        // reaches 1 (0.9 / 0.9 = 1) once the data is loaded, and activation is then allowed.
        ao.allowSceneActivation = false;
        while (!ao.isDone)
        {
            if (Mathf.Clamp01(ao.progress / 0.9f) >= 1)
            {
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
        var scene = SceneManager.GetSceneByName(sceneName);
        // After the load operation is done, the loop also waits until the scene itself reports
        // isLoaded.
        while (!scene.isLoaded)
        {
            yield return null;
        }
        int waitFrames = 5;
        Debug.LogFormat("scene is fully loaded, wait for {0} frames", waitFrames);
        // The post-decrement runs the body for 5, 4, 3, 2 and 1, so exactly five frames pass.
        while (waitFrames-- > 0)
        {
            yield return null;
        }
        Debug.Log("delay ended");
    }
    IEnumerator _PushScene(string sceneName, Action done)
    {
        // Input is None only for the duration of this coroutine and is popped again just before
        // done is invoked.
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
        if (stack.Count > 0)
        {
            var activescene = stack.Peek();
            DeactivateScene(activescene);
        }

        yield return _LoadScene(sceneName);

        var scene = SceneManager.GetSceneByName(sceneName);
        stack.Push(scene);
        // Making it the active scene means GameObjects created from now on are placed in it.
        SceneManager.SetActiveScene(scene);
        frameworkContext.ReplaceSceneType(ScriptingUtils.GetSceneTypeFromName(sceneName));

        ActivateScene(scene);
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
        done?.Invoke();
    }
    IEnumerator _ChangeScene(string sceneName, Action done)
    {
        Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
        scenesToUnload.Clear();
        if (stack.Count > 0)
        {
            // Only the top scene needs hiding, because lower scenes were already deactivated when
            // later ones were pushed.
            DeactivateScene(stack.Peek());
        }
        while (stack.Count > 0)
        {
            var scene = stack.Pop();
            scenesToUnload.Add(scene);
        }
        yield return _LoadScene(sceneName);
        var sceneToMakeActive = SceneManager.GetSceneByName(sceneName);
        stack.Push(sceneToMakeActive);
        aoForUnloadScenes.Clear();
        // Unloads begin only after the new scene has loaded, so at least one scene stays loaded
        // throughout, which Unity requires.
        foreach (var scene in scenesToUnload)
        {
            aoForUnloadScenes.Add(SceneManager.UnloadSceneAsync(scene));
        }
        while (true)
        {
            // TrueForAll returns true on an empty list, so with no old scenes the loop exits at
            // once.
            if (aoForUnloadScenes.TrueForAll(ao => ao.isDone))
            {
                break;
            }
            yield return null;
        }
        aoForUnloadScenes.Clear();
        SceneManager.SetActiveScene(sceneToMakeActive);
        frameworkContext.ReplaceSceneType(ScriptingUtils.GetSceneTypeFromName(sceneName));
        ActivateScene(sceneToMakeActive);
        done?.Invoke();
    }
    IEnumerator _PopScene(Action done)
    {
        yield return null;
        var oldactivescene = stack.Pop();
        var activescene = stack.Peek();
        DeactivateScene(oldactivescene);
        SceneManager.SetActiveScene(activescene);
        // Pop always sets the scene type to Overworld instead of deriving it from the scene name.
        frameworkContext.ReplaceSceneType(SceneType.Overworld);
        ActivateScene(activescene);
        var ao = SceneManager.UnloadSceneAsync(oldactivescene);
        // Lets one frame pass before polling whether the unload has finished.
        yield return null;
        while (ao.isDone == false)
        {
            yield return null;
        }

        done?.Invoke();
    }
    void ActivateScene(Scene scene)
    {
        // Both activation methods reuse this list, so it is cleared before GetRootGameObjects
        // fills it.
        rootGameObjects.Clear();
        scene.GetRootGameObjects(rootGameObjects);
        for (int i = 0; i < rootGameObjects.Count; ++i)
        {
            // The object is enabled before its controller's Activate runs; deactivation disables
            // the object first and then calls Deactivate.
            rootGameObjects[i].SetActive(true);
            var sceneController = rootGameObjects[i].GetComponent<SceneController>();
            if (sceneController != null)
            {
                sceneController.Activate();
            }
        }
    }
    void DeactivateScene(Scene scene)
    {
        rootGameObjects.Clear();
        scene.GetRootGameObjects(rootGameObjects);
        for (int i = 0; i < rootGameObjects.Count; ++i)
        {
            rootGameObjects[i].SetActive(false);
            var sceneController = rootGameObjects[i].GetComponent<SceneController>();
            if (sceneController != null)
            {
                sceneController.Deactivate();
            }
        }
    }
}
