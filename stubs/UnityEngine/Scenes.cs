// Stand-in for Unity's scene management (UnityEngine.SceneManagement). A scene asset is a builder
// that the host registers under the scene's name; loading runs it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Unity's progress climbs from 0 to 0.9, but here it is 0.9 at once while the load waits.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        /// <summary>
        /// The path is made from the name and is not the scene asset's real location.
        /// </summary>
        public string path { get { return name == null ? "" : "Assets/Scenes/" + name + ".unity"; } }
        public bool IsValid() { return handle != 0; }
        public override string ToString() { return name; }
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
        static Scene active;
        static int lastHandle;
        static string pending;
        static AsyncOperation pendingOperation;
        internal static int activeHandle { get { return active.handle; } }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>The host's part: what the scene named holds, as its scene asset would.</summary>
        public static void Register(string name, Action build)
        {
            builders.RemoveAll(b => b.Key == name);
            builders.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>
        /// At most one scene is loaded: every load replaces the non-persistent roots, as
        /// LoadSceneMode.Single does, and no additive load exists here.
        /// </summary>
        public static int sceneCount { get { return active.IsValid() ? 1 : 0; } }
        public static Scene GetActiveScene() { return active; }
        public static Scene GetSceneAt(int index)
        {
            if (index != 0 || !active.IsValid()) throw new ArgumentException("Invalid scene index");
            return active;
        }
        internal static Scene SceneOf(GameObject go)
        {
            if (go.prefab) return default;
            if (go.persistent) return new Scene { handle = -1, name = "DontDestroyOnLoad", buildIndex = -1 };
            return go.sceneHandle == active.handle ? active : default;
        }

        /// <summary>The process ends: no scene, no listeners.</summary>
        internal static void Close()
        {
            sceneLoaded = null;
            sceneUnloaded = null;
            activeSceneChanged = null;
            active = default;
            pending = null;
        }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

        /// <summary>Loads at the start of the next frame, as Unity does between frames.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.Any(b => b.Key == sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            pending = sceneName;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        internal static void LoadPending()
        {
            if (pending == null || !pendingOperation.allowSceneActivation) return;
            string name = pending;
            AsyncOperation op = pendingOperation;
            pending = null;
            Load(name);
            op.isDone = true;
        }

        static void Load(string name)
        {
            Scene old = active;
            foreach (GameObject g in Engine.Roots.Where(g => !g.persistent)) Engine.DestroyNow(g);
            if (old.IsValid()) sceneUnloaded?.Invoke(old);

            int index = builders.FindIndex(b => b.Key == name);
            active = new Scene { handle = ++lastHandle, name = name, buildIndex = index };
            int handle = active.handle;
            Engine.Build(builders[index].Value, () => Engine.Roots.Where(g => g.sceneHandle == handle && !g.persistent));
            activeSceneChanged?.Invoke(old, active);
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}
