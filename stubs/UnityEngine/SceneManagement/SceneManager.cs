// Stand-in for the Unity engine (headless): scenes. Every scene loads empty, as no scene content is written.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;

        internal Scene(int handle) { m_Handle = handle; }

        internal int handle => m_Handle;

        SceneManager.SceneData Data => SceneManager.Get(m_Handle);

        public string name => Data?.name;
        /// <summary>
        /// This stub builds the path from the name; Unity gives the scene asset's real path.
        /// </summary>
        public string path => Data == null ? null : "Assets/Scenes/" + Data.name + ".unity";
        /// <summary>
        /// Always -1 in this stub; Unity gives the scene's index in the build settings, and -1 only
        /// for scenes outside them.
        /// </summary>
        public int buildIndex => -1;
        public bool isLoaded => Data != null && Data.loaded;
        public bool IsValid() => Data != null;

        public int rootCount => GetRootGameObjects().Length;

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            GetRootGameObjects(list);
            return list.ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            if (m_Handle == 0) return;
            foreach (GameObject go in GameObject.All) {
                if (go.transform.parent == null && !go.isAsset && go.sceneHandle == m_Handle) rootGameObjects.Add(go);
            }
        }

        public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
        public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object other) => other is Scene s && s.m_Handle == m_Handle;
        public override int GetHashCode() => m_Handle;
    }

    /// <summary>
    /// Starts with one loaded scene (named by the host, "Bootstrap" by default). Loads happen at the start of
    /// the next frame: a single-mode load destroys the root objects of every scene but DontDestroyOnLoad.
    /// </summary>
    public class SceneManager
    {
        internal sealed class SceneData
        {
            internal int handle;
            internal string name;
            internal bool loaded;
        }

        sealed class Pending
        {
            internal string name;
            internal LoadSceneMode mode;
            internal SceneData unload;
            internal AsyncOperation operation;
        }

        static int nextHandle = 1;
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<SceneData> known = new List<SceneData>();
        static readonly List<Pending> pending = new List<Pending>();
        static SceneData active;
        static readonly SceneData dontDestroyOnLoad = new SceneData { handle = -1, name = "DontDestroyOnLoad", loaded = true };

        internal static int DontDestroyOnLoadHandle => dontDestroyOnLoad.handle;

        internal static int ActiveHandle {
            get {
                if (active == null) active = Add("Bootstrap");
                return active.handle;
            }
        }

        /// <summary>For the host: names the first scene (before any object is made).</summary>
        internal static void SetFirstSceneName(string name)
        {
            if (active == null) active = Add(name);
            else active.name = name;
        }

        static SceneData Add(string name)
        {
            var data = new SceneData { handle = nextHandle++, name = name, loaded = true };
            scenes.Add(data);
            known.Add(data);
            return data;
        }

        internal static SceneData Get(int handle)
        {
            if (handle == dontDestroyOnLoad.handle) return dontDestroyOnLoad;
            return known.Find(s => s.handle == handle);
        }

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount => scenes.Count;

        public static Scene GetActiveScene() => new Scene(ActiveHandle);

        public static Scene GetSceneAt(int index) => new Scene(scenes[index].handle);

        public static Scene GetSceneByName(string name)
        {
            SceneData data = scenes.Find(s => s.name == name);
            return new Scene(data?.handle ?? 0);
        }

        public static bool SetActiveScene(Scene scene)
        {
            SceneData data = scenes.Find(s => s.handle == scene.handle);
            if (data == null || !data.loaded) return false;
            Scene previous = GetActiveScene();
            active = data;
            activeSceneChanged?.Invoke(previous, scene);
            return true;
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) =>
            pending.Add(new Pending { name = sceneName, mode = mode, operation = new AsyncOperation() });

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            // Progress is 0.9 at once in this stub; Unity raises it as loading goes on, holding at
            // 0.9 while allowSceneActivation is false.
            op.SetProgress(0.9f);
            pending.Add(new Pending { name = sceneName, mode = mode, operation = op });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var op = new AsyncOperation();
            SceneData data = scenes.Find(s => s.handle == scene.handle);
            if (data == null) return null;
            pending.Add(new Pending { unload = data, operation = op });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        /// <summary>Called by the frame loop at the start of a frame.</summary>
        internal static void ProcessPending()
        {
            foreach (Pending p in pending.ToArray()) {
                if (!p.operation.allowSceneActivation) continue;
                pending.Remove(p);
                if (p.unload != null) Unload(p.unload);
                else Load(p.name, p.mode);
                p.operation.Complete();
            }
        }

        /// <summary>
        /// Any name loads here, as an empty scene; Unity loads only scenes in the build settings,
        /// with their saved objects.
        /// </summary>
        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) {
                foreach (SceneData s in scenes.ToArray()) Unload(s);
            }
            SceneData data = Add(name);
            if (mode == LoadSceneMode.Single || active == null) {
                Scene previous = active == null ? default : new Scene(active.handle);
                active = data;
                activeSceneChanged?.Invoke(previous, new Scene(data.handle));
            }
            sceneLoaded?.Invoke(new Scene(data.handle), mode);
        }

        static void Unload(SceneData data)
        {
            var roots = new List<GameObject>();
            new Scene(data.handle).GetRootGameObjects(roots);
            foreach (GameObject go in roots) Object.DestroyNow(go);
            data.loaded = false;
            scenes.Remove(data);
            if (active == data) active = scenes.Count > 0 ? scenes[0] : null;
            sceneUnloaded?.Invoke(new Scene(data.handle));
        }
    }
}
