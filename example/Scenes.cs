/*
 * Registers each scene builder under its scene name and holds the pieces that several scenes
 * share. RegisterAll maps names, mostly taken from the SceneName enum's text, to the static
 * builders in this partial class. Basics gives a scene its camera and event system. MainScene
 * builds the managers of the first scene, plus the placeholder racket models, racket pictures and
 * flags that RacketModelManager receives as lists.
 */
using System.Collections.Generic;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using static GameHost.Build;

namespace GameHost
{
    /// <summary>
    /// The scenes of the build, each put together as its scene asset holds it, with blank placeholder art.
    /// </summary>
    public static partial class Scenes
    {
        public static void RegisterAll()
        {
            SceneManager.Register("Main", MainScene);
            // These keys come from SceneName.ToString(), so each key is the enum member's name.
            // Main, TestRacketSelect and PlaneCheck are plain strings instead.
            SceneManager.Register(SceneName.Title.ToString(), TitleScene);
            SceneManager.Register(SceneName.Game.ToString(), GameScene);
            SceneManager.Register(SceneName.Ranking.ToString(), RankingScene);
            SceneManager.Register(SceneName.RacketSelect.ToString(), RacketSelectScene);
            SceneManager.Register(SceneName.LevelSelect.ToString(), LevelSelectScene);
            SceneManager.Register(SceneName.ChallengeSelect.ToString(), ChallengeSelectScene);
            SceneManager.Register(SceneName.TrainingSelect.ToString(), TrainingSelectScene);
            SceneManager.Register(SceneName.Training.ToString(), TrainingScene);
            SceneManager.Register(SceneName.StageSelect.ToString(), StageSelectScene);
            SceneManager.Register("TestRacketSelect", TestRacketSelectScene);
            SceneManager.Register("PlaneCheck", PlaneCheckScene);
        }

        /// <summary>The camera and the event system that every scene has.</summary>
        static void Basics()
        {
            // The MainCamera tag is what Unity's Camera.main looks for.
            Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
            Obj("EventSystem", null, typeof(EventSystem));
        }

        /// <summary>The first scene: the start and the managers that stay across scenes.</summary>
        static void MainScene()
        {
            Basics();

            // MainManager, FontManager and TapjoyUnityInit share this one object.
            GameObject main = Obj("MainManager", null, typeof(MainManager), typeof(FontManager), typeof(TapjoyUnityInit));
            var font = main.GetComponent<FontManager>();
            Set(font, "fontDefault", Label("FontDefault", main.transform, ""));
            Set(font, "fontChange", Label("FontChange", main.transform, ""));

            GameObject sound = Obj("SoundManager", null, typeof(SoundManager));
            // bgmSource and seSource each get their own AudioSource on the same object, so both
            // can play at once.
            Set(sound.GetComponent<SoundManager>(), "bgmSource", sound.AddComponent<AudioSource>());
            Set(sound.GetComponent<SoundManager>(), "seSource", sound.AddComponent<AudioSource>());

            // One model, picture and flag per racket and country: blank placeholders.
            var models = new List<GameObject>();
            var images = new List<Sprite>();
            // One model and one picture are added per entry of RacketData.racketModlData, in the
            // same loop, so index i in each list is the same racket. For example, entry 2 gives
            // RacketModel2 and Racket2.
            for (int i = 0; i < RacketData.racketModlData.Length; i++)
            {
                GameObject model = Engine.NewPrefab("RacketModel" + i);
                Obj("Blade", model.transform, typeof(MeshRenderer));
                Obj("Rubber", model.transform, typeof(MeshRenderer));
                models.Add(model);
                images.Add(Sprite("Racket" + i));
            }
            var flags = new List<Sprite>();
            // Enum.GetNames returns names in the order of the enum's values, so flag i belongs to
            // the country with the i-th value.
            foreach (string country in System.Enum.GetNames(typeof(AIParameter.Country))) flags.Add(Sprite("Flag" + country));
            var rackets = Obj("RacketModelManager", null, typeof(RacketModelManager)).GetComponent<RacketModelManager>();
            Set(rackets, "racketModelList", models);
            Set(rackets, "racketImageList", images);
            Set(rackets, "countryImageList", flags);
        }
    }
}
