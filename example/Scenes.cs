using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace GameHost
{
    /// <summary>
    /// The scenes of the build, each put together as its scene asset holds it, with blank placeholder art.
    /// </summary>
    public static class Scenes
    {
        public static void RegisterAll()
        {
            SceneManager.Register("Main", MainScene);
        }

        /// <summary>The first scene.</summary>
        static void MainScene()
        {
            Build.Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
            Build.Obj("EventSystem", null, typeof(EventSystem));
        }
    }
}
