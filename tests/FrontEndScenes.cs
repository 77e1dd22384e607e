// Front-end test support: does the host's part for the scenes the front end loads (their objects,
// art blank) and feeds input the way the host does.
using System;
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tests
{
    static class FrontEndScenes
    {
        static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();

        static FrontEndScenes()
        {
            // As the engine reads a scene file: the objects are in the scene when it is loaded, and
            // wake once all of them are read.
            SceneManager.sceneLoaded += (scene, mode) => {
                if (!builders.TryGetValue(scene.name, out Func<GameObject> build)) return;
                builders.Remove(scene.name);
                GameObject root = build();
                root.MoveToScene(scene.handle);
                root.SetActive(true);
            };
        }

        /// <summary>The next load of the scene holds the root that build returns (built inactive).</summary>
        public static void OnLoad(string sceneName, Func<GameObject> build) => builders[sceneName] = build;

        /// <summary>The scene's entry in the game's SceneDatabase, or a scene asset of the scene's own (demo scenes have none there).</summary>
        public static SceneData Scene(string sceneName)
        {
            SceneData data = SceneDatabase.Instance.entries.Find(s => s.sceneName == sceneName);
            if (data != null) return data;
            data = ScriptableObject.CreateInstance<SceneData>();
            data.sceneName = data.name = sceneName;
            return data;
        }

        public static CameraTransitionData Transition => Contexts.sharedInstance.config.gameConfig.value.cameraTransitions.returnToTitle;

        /// <summary>Runs until the scene transition has ended in the named scene.</summary>
        public static bool RunUntilIn(string sceneName) => Harness.RunUntil(() =>
            Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterEnded
            && SceneManager.GetActiveScene().name == sceneName);

        /// <summary>Changes scene as the splash and menus do, and runs until it is in.</summary>
        public static bool GoTo(string sceneName, SceneCommand command = SceneCommand.Change)
        {
            // A scene is never loaded over itself: the test first leaves it for a blank one.
            if (SceneManager.GetActiveScene().name == sceneName) GoTo("Blank");
            Contexts.sharedInstance.framework.CreateSceneCommand(command, Scene(sceneName), Transition);
            return RunUntilIn(sceneName);
        }

        /// <summary>Presses and releases a Rewired action of player 0, a frame each.</summary>
        public static void Press(int actionId)
        {
            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            player.SetButton(actionId, true);
            Harness.Frames(2);
            player.SetButton(actionId, false);
            Harness.Frames(2);
        }

        public static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Adds the game's component as the scene holds it: its serialized fields set from values
        /// (by field name), the rest of its object references filled with blank children, assets and
        /// objects, as the scene file would hold them.
        /// </summary>
        public static T Add<T>(GameObject go, params (string field, object value)[] values) where T : Component
        {
            T c = go.GetComponent<T>() ?? Host.BootScene.AsRead(go.AddComponent<T>());
            foreach ((string field, object value) in values) Set(c, field, value);
            Host.BootScene.Fill(c, 10);
            return c;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static void Set(object target, string field, object value) => Host.BootScene.Set(target, field, value);
    }
}
