using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The racket select: one node a racket in a list whose centred node shows its name, meters
        /// and model; the locked-racket dialog, the Select and Back buttons.
        /// </summary>
        static void RacketSelectScene()
        {
            Basics();
            GameObject canvas = Canvas();
            var manager = Obj("RacketSelectManager", null, typeof(RacketSelectManager)).GetComponent<RacketSelectManager>();
            Set(manager, "racketModelCheck", Obj("RacketModelCheck"));

            // The list, one node 150 high; the node in the frame is the one chosen.
            ScrollRect list = Scroll("RacketList", canvas.transform, -250, 200, 400, 150, true);
            Set(manager, "scrollbar", list.verticalScrollbar);
            var node = UI("RacketNode", list.content, 0, 0, 400, 150, typeof(RacketSelectParameter)).GetComponent<RacketSelectParameter>();
            // manager is set directly here, unlike the fields set by name.
            node.manager = manager;
            GameObject parent = UI("NodeParent", node.transform, -65, 0, 400, 150);
            Button set = UI("SetButton", parent.transform, 0, 0, 400, 150, typeof(Image), typeof(Button)).GetComponent<Button>();
            Wire(set.onClick, node.RacketSelectButton);
            Set(node, "setButton", set);
            Set(node, "nodeFrame", set.GetComponent<Image>());
            Set(node, "nodeParent", parent);
            Set(node, "canvasFrame", list.gameObject);
            Set(node, "selectColor", new Color(1f, 0.9f, 0.3f));
            Set(node, "notSelectColor", Color.white);
            node.racketImage = UI("RacketImage", parent.transform, -100, 0, 100, 140, typeof(Image)).GetComponent<Image>();
            // "In use" starts hidden.
            node.selectOn = Hidden(Label("SelectOn", parent.transform, "In use", 100, 40).gameObject);
            node.lockImage = UI("Lock", parent.transform, 100, 0, 200, 150);
            node.worldOpenRankText = Label("WorldOpenRank", node.lockImage.transform, "", 0, 30);
            // Both texts hang under lockImage, so hiding the lock hides them with it.
            node.stageOpenRackText = Label("StageOpenRank", node.lockImage.transform, "", 0, -30);
            Set(manager, "racketNodeOriginal", node);

            Set(manager, "nameText_Blue", Label("NameBlue", canvas.transform, "", 250, 500));
            Set(manager, "nameText_White", Label("NameWhite", canvas.transform, "", 250, 440));
            // Each name must match a manager field with "Meter" added, e.g. "powerMeter". This
            // order, with stamina before control, also fixes the order of locks, and it differs
            // from the order in Parameters.
            string[] meters = { "power", "spin", "stamina", "control" };
            var locks = new GameObject[meters.Length];
            for (int i = 0; i < meters.Length; i++)
            {
                // The rows step down 80 from y 300: 300, 220, 140 and 60.
                Label(meters[i], canvas.transform, meters[i], 100, 300 - 80 * i);
                Set(manager, meters[i] + "Meter", UI(meters[i] + "Meter", canvas.transform, 350, 300 - 80 * i, 300, 40, typeof(Image)).GetComponent<Image>());
                // The hidden "?" sits on its meter, at the same place.
                locks[i] = Hidden(Label("Lock", canvas.transform, "?", 350, 300 - 80 * i).gameObject);
            }
            Set(manager, "locks", locks);

            GameObject locked = Hidden(UI("NonRacketSelectDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", locked.transform, "This racket is still locked.", 0, 150);
            // OK hides the dialog again.
            Switch("CloseButton", locked.transform, 0, -200, "OK", locked, false);
            Set(manager, "nonRacketSelectDialog", locked);

            Button("SelectButton", canvas.transform, 250, -300, "Select", manager.Select);
            Button("BackButton", canvas.transform, 0, -800, "Back", manager.TitleButton);
        }

        /// <summary>The title's globe test: the globe, a flag a country, and its turn and reset buttons.</summary>
        static void TestRacketSelectScene()
        {
            Basics();
            GameObject canvas = Canvas();
            GlobeMotion globe = Globe();
            GameObject flags = UI("Flags", canvas.transform, 0, 500, 1000, 60, typeof(HorizontalLayoutGroup));
            // Index i is cast to a Country, so this relies on the flag list being in the enum's
            // order, as MainScene builds it.
            for (int i = 0; i < RacketModelManager.Instance.CountryImageList.Count; i++)
            {
                // Declared inside the loop, so each flag's listener keeps its own country.
                var country = (AIParameter.Country)i;
                Button flag = UI("Flag" + country, flags.transform, 0, 0, 40, 40, typeof(Image), typeof(Button)).GetComponent<Button>();
                flag.GetComponent<Image>().sprite = RacketModelManager.Instance.CountryImageList[i];
                flag.onClick.AddListener(() => globe.CountryCheck(country));
            }
            Button("RotationButton", canvas.transform, -200, -600, "Rotate", globe.RotationButton);
            Button("ResetButton", canvas.transform, 200, -600, "Reset", globe.ResetModel);
            Button("TitleButton", canvas.transform, 0, -800, "Title", () => SceneChange.FadeCanvasGroup(SceneName.Title.ToString()));
        }

        /// <summary>The title's table check: the table under a turning camera, and the frame rate.</summary>
        static void PlaneCheckScene()
        {
            // No call to Basics here: the camera is made below, under the pivot, so that it turns
            // with it.
            Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));
            Obj("Table", null, typeof(MeshRenderer)).transform.position = new Vector3(0, 0.735f, 0);
            GameObject pivot = Obj("CameraPivot", null, typeof(CameraRotate));
            Set(pivot.GetComponent<CameraRotate>(), "moveSpeed", 20f);
            GameObject cam = Obj("Main Camera", pivot.transform, typeof(Camera));
            // The tag lets Camera.main find this camera.
            cam.tag = "MainCamera";
            // The camera is 2 up and 3 back in the pivot's space, so turning the pivot swings it
            // round the table.
            cam.transform.localPosition = new Vector3(0, 2f, -3f);
            GameObject canvas = Canvas();
            var fps = Obj("FPSCounter", canvas.transform, typeof(FPSCounter)).GetComponent<FPSCounter>();
            Set(fps, "text", Label("FPS", canvas.transform, "", 0, 900));
            Button("TitleButton", canvas.transform, 0, -800, "Title", () => SceneChange.FadeCanvasGroup(SceneName.Title.ToString()));
        }
    }
}
