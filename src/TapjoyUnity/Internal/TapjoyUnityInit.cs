/*
 * Connects the Tapjoy Unity layer to the engine once per process. The first Awake installs the
 * Android binding, forwards scene change, load and unload events, and supplies scene queries and
 * JSON serialisation as delegates on UnityDependency. Every Unity Scene is turned into a
 * SceneCompat snapshot by Wrap before it is passed on.
 */
using UnityEngine;

namespace TapjoyUnity.Internal
{
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// This is static, so later instances, even in new scenes, skip the hookup and no handler
        /// is subscribed twice.
        /// </summary>
        static bool initialized = false;
        void Awake()
        {
            if (!initialized)
            {
                initialized = true;
                ApiBindingAndroid.Install();

                UnityEngine.SceneManagement.SceneManager.activeSceneChanged += (oldScene, newScene) =>
                    UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));

                UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
                    UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);

                UnityEngine.SceneManagement.SceneManager.sceneUnloaded += scene =>
                    UnityDependency.OnSceneUnloaded(Wrap(scene));

                UnityDependency.sceneCount = () => UnityEngine.SceneManagement.SceneManager.sceneCount;
                UnityDependency.GetActiveScene = () => Wrap(UnityEngine.SceneManagement.SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = index => Wrap(UnityEngine.SceneManagement.SceneManager.GetSceneAt(index));

                UnityDependency.ToJson = UnityEngine.JsonUtility.ToJson;
            }
        }

        static Internal.UnityCompat.SceneCompat Wrap(UnityEngine.SceneManagement.Scene scene)
        {
            // Copies the validity, build index, name and path as they are at the moment of the
            // call.
            return new Internal.UnityCompat.SceneCompat(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
