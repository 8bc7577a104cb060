// Stand-in for the Tapjoy Unity SDK (TapjoyUnity.dll): the types src/TapjoyUnity uses. Install runs
// the project's TapjoyRuntimeCallbacks subclass; the scene handlers log the scenes they are told of.
using System;
using System.Linq;
using UnityEngine;

namespace TapjoyUnity
{
    public delegate TResult TapjoyFunc<TResult>();
    public delegate TResult TapjoyFunc<T1, TResult>(T1 arg);

    /// <summary>The app's own runtime hooks, which Install finds and calls.</summary>
    public abstract class TapjoyRuntimeCallbacks
    {
        public abstract string GetFyberUserId();
    }
}

namespace TapjoyUnity.Internal.UnityCompat
{
    public struct SceneCompat
    {
        public readonly object scene;
        public readonly bool valid;
        public readonly int buildIndex;
        public readonly string name;
        public readonly string path;

        public SceneCompat(object scene, bool valid, int buildIndex, string name, string path)
        {
            this.scene = scene;
            this.valid = valid;
            this.buildIndex = buildIndex;
            this.name = name;
            this.path = path;
        }
    }
}

namespace TapjoyUnity.Internal
{
    using TapjoyUnity.Internal.UnityCompat;

    public static class ApiBindingAndroid
    {
        static Type[] Types(System.Reflection.Assembly a)
        {
            try { return a.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        /// <summary>Binds the SDK: each TapjoyRuntimeCallbacks subclass of the app is made and asked for its user id.</summary>
        public static void Install()
        {
            foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .Where(t => t.IsSubclassOf(typeof(TapjoyRuntimeCallbacks)) && !t.IsAbstract))
            {
                var callbacks = (TapjoyRuntimeCallbacks)Activator.CreateInstance(t);
                Debug.Log("Tapjoy: installed, " + t.Name + " gives the user id '" + callbacks.GetFyberUserId() + "'");
            }
        }
    }

    public static class UnityDependency
    {
        public static TapjoyFunc<int> sceneCount;
        public static TapjoyFunc<SceneCompat> GetActiveScene;
        public static TapjoyFunc<int, SceneCompat> GetSceneAt;
        public static TapjoyFunc<object, string> ToJson;

        public static void OnActiveSceneChanged(SceneCompat oldScene, SceneCompat newScene)
        {
            Debug.Log("Tapjoy: active scene " + (oldScene.valid ? oldScene.name : "none") + " -> " + newScene.name);
        }
        public static void OnSceneLoaded(SceneCompat scene, int loadMode)
        {
            Debug.Log("Tapjoy: scene loaded " + scene.name + " (mode " + loadMode + ", " + sceneCount() + " open)");
        }
        public static void OnSceneUnloaded(SceneCompat scene)
        {
            Debug.Log("Tapjoy: scene unloaded " + scene.name);
        }
    }
}
