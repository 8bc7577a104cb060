using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The challenges: one node a gimmick in a list whose centred node is described, the five
        /// levels with their cost in points, and the start.
        /// </summary>
        static void ChallengeSelectScene()
        {
            Basics();
            GameObject canvas = Canvas();
            var manager = Obj("ChallengeSelectManager", null, typeof(ChallengeSelectManager)).GetComponent<ChallengeSelectManager>();
            Counters(canvas.transform, DiamondTextSet.ItemType.Point);
            string[] gimmicks = System.Enum.GetNames(typeof(ChallengeSelectManager.GimmickType));
            var images = new Sprite[gimmicks.Length];
            for (int i = 0; i < images.Length; i++) images[i] = Sprite("Gimmick" + gimmicks[i]);
            Set(manager, "gimmickImages", images);

            Text detailTitle = Label("DetailTitle", canvas.transform, "", 250, 600);
            Text detailText = Label("DetailText", canvas.transform, "", 250, 450);

            // The list, one node 190 high; the node in the frame is the one chosen.
            ScrollRect list = Scroll("ChallengeList", canvas.transform, -250, 400, 400, 190, true);
            Set(manager, "scrollBar", list.verticalScrollbar);
            var node = UI("ChallengeNode", list.content, 0, 0, 400, 190, typeof(ChallengeSelectNode)).GetComponent<ChallengeSelectNode>();
            GameObject parent = UI("NodeParent", node.transform, 50, 0, 400, 190);
            Set(node, "nodeParent", parent);
            Set(node, "nodeFrame", UI("Frame", parent.transform, 0, 0, 400, 190, typeof(Image)).GetComponent<Image>());
            Set(node, "gimmickImage", UI("GimmickImage", parent.transform, 0, 0, 300, 160, typeof(Image)).GetComponent<Image>());
            Set(node, "canvasFrame", list.gameObject);
            Set(node, "challengeDetailTitle", detailTitle);
            Set(node, "challengeDetailText", detailText);
            Set(node, "selectColor", new Color(1f, 0.9f, 0.3f));
            Set(manager, "nodeOriginal", node);

            // The five levels, one on at a time.
            var group = UI("LevelToggles", canvas.transform, 0, -100, 1000, 100, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
            var toggles = new Toggle[5];
            for (int i = 0; i < toggles.Length; i++)
            {
                int level = i;
                toggles[i] = UI("Level" + (i + 1), group.transform, -400 + 200 * i, 0, 180, 100, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
                Label("Label", toggles[i].transform, "Lv." + (i + 1));
                toggles[i].isOn = i == 0;
                toggles[i].group = group;
                toggles[i].onValueChanged.AddListener(on => manager.GimmickLevelChange(level));
            }
            Set(manager, "levelToggles", toggles);

            Set(manager, "usePointText", Label("UsePoint", canvas.transform, "", 0, -250));
            Button start = Button("StartButton", canvas.transform, 0, -400, "Start", manager.GimmickSelect);
            Set(manager, "startButtonImage", start.GetComponent<Image>());
            Set(manager, "notPointEnough", Hidden(Label("NotPointEnough", canvas.transform, "Not enough points", 0, -500).gameObject));
            GameObject shortDialog = Hidden(UI("CoinNotEnoughDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", shortDialog.transform, "You need more points.", 0, 150);
            Switch("CloseButton", shortDialog.transform, 0, -200, "OK", shortDialog, false);
            Set(manager, "coinNotEnoughDialog", shortDialog);

            Button("RacketButton", canvas.transform, -350, -800, "Racket", manager.RacketSelect);
            Button("TitleButton", canvas.transform, 350, -800, "Title", manager.TitleButton);
        }
    }
}
