using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The stage select: one node a stage in a list whose centred node shows its opponent's
        /// racket, country and parameters; the start, the life shop, the counters.
        /// </summary>
        static void StageSelectScene()
        {
            Basics();
            GameObject canvas = Canvas();
            var manager = Obj("StageSelectManager", null, typeof(StageSelectManager)).GetComponent<StageSelectManager>();
            Obj("LifeManager", null, typeof(LifeManager));
            Counters(canvas.transform, DiamondTextSet.ItemType.Coin, DiamondTextSet.ItemType.Point, DiamondTextSet.ItemType.Life);
            ParameterCheck parameters = Parameters(canvas.transform, 0, -250);
            Set(manager, "globe", Globe());
            Set(manager, "racketModelCheck", Obj("RacketModelCheck"));
            // A table picture a gimmick number (0 the plain table, 1 to 7 the gimmicks), one a drill.
            manager.tableImages = new Sprite[8];
            for (int i = 0; i < manager.tableImages.Length; i++) manager.tableImages[i] = Sprite("Table" + i);
            manager.trainingImages = new Sprite[4];
            for (int i = 0; i < manager.trainingImages.Length; i++) manager.trainingImages[i] = Sprite("Training" + (TrainingGameController.TrainingMenu)i);

            // The list, one node 145 high; the node in the frame is the one chosen.
            ScrollRect list = Scroll("StageList", canvas.transform, 0, 300, 800, 145, true);
            Set(manager, "scrollbar", list.verticalScrollbar);
            var node = UI("StageNode", list.content, 0, 0, 800, 145, typeof(StageSelectNode)).GetComponent<StageSelectNode>();
            GameObject parent = UI("NodeParent", node.transform, 50, 0, 800, 145);
            Set(node, "nodeActiveParent", parent);
            Set(node, "nextUI", StageState("NextUI", parent.transform, true));
            Set(node, "lockUI", StageState("LockUI", parent.transform, false));
            Set(node, "clearUI", StageState("ClearUI", parent.transform, false));
            Set(node, "racketOpenImage", Hidden(UI("RacketOpenImage", parent.transform, 330, 0, 80, 80, typeof(Image))));
            Set(node, "canvasFrame", list.gameObject);
            Set(node, "parameterCheck", parameters);
            Set(manager, "nodeOriginal", node);

            Set(manager, "lifeShopDialog", Closable("LifeShopDialog", canvas.transform));

            Button("StartButton", canvas.transform, 0, -600, "Start", manager.StartButton);
            Button("RacketButton", canvas.transform, -350, -800, "Racket", manager.RacketSelectButton);
            Button("TitleButton", canvas.transform, 350, -800, "Title", manager.TitleButton);
        }

        /// <summary>A node's look for one state (next, locked, cleared): the stage's number, table picture and flag.</summary>
        static StageSelectState StageState(string name, Transform parent, bool shown)
        {
            GameObject ui = UI(name, parent, 0, 0, 800, 145, typeof(Image), typeof(StageSelectState));
            ui.SetActive(shown);
            var state = ui.GetComponent<StageSelectState>();
            Set(state, "stageNumberText", Label("StageNumber", ui.transform, "", -250, 0));
            Set(state, "tabelImage", UI("TableImage", ui.transform, 50, 0, 200, 120, typeof(Image)).GetComponent<Image>());
            Set(state, "countryImage", UI("Flag", ui.transform, 250, 0, 80, 60, typeof(Image)).GetComponent<Image>());
            return state;
        }

        /// <summary>The stage's contents panel, shown before a stage's play.</summary>
        static StageContensCheck StageContents(Transform canvas)
        {
            var contents = Hidden(UI("StageContents", canvas, 0, 0, 800, 600, typeof(Image), typeof(StageContensCheck))).GetComponent<StageContensCheck>();
            Set(contents, "stageText", Label("StageTitle", contents.transform, "", 0, 200));
            Set(contents, "contentsText", Label("Contents", contents.transform, "", 0, 80));
            Set(contents, "ruleText", Label("Rule", contents.transform, "", 0, -40));
            Set(contents, "clearMark", Label("Cleared", contents.transform, "Cleared", 0, -160).gameObject);
            return contents;
        }
    }
}
