/*
 * Builds the drill selection screen in code: a canvas with the point counter, a horizontal scroll
 * of four drill pages, a first-visit explanation, a level dialog, and the racket and title
 * buttons. Each built piece is passed to TrainingSelectManager or to its page through the named
 * Set calls. The buttons and toggles call the manager's methods. The Play button opens the level
 * dialog, and Start inside it calls the manager's level select.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The drills: a page a drill side by side, the level dialog with its cost in points, the
        /// dialog when points are short, and the first visit's explanation.
        /// </summary>
        static void TrainingSelectScene()
        {
            Basics();
            GameObject canvas = Canvas();
            var manager = Obj("TrainingSelectManager", null, typeof(TrainingSelectManager)).GetComponent<TrainingSelectManager>();
            Counters(canvas.transform, DiamondTextSet.ItemType.Point);

            // The pages, one 800 wide; the page in the frame is the one chosen.
            ScrollRect pages = Scroll("TrainingPages", canvas.transform, 0, 300, 800, 900, false);
            var pager = pages.gameObject.AddComponent<PageController>();
            Set(pager, "scrollbar", pages.horizontalScrollbar);
            Set(manager, "pageController", pager);
            // Four pages, each a TrainingSelectNode given its index from 0 to 3, so TrainingPage1
            // carries number 0.
            for (int i = 0; i < 4; i++)
            {
                var page = UI("TrainingPage" + (i + 1), pages.content, 0, 0, 800, 900, typeof(CanvasGroup), typeof(TrainingSelectNode)).GetComponent<TrainingSelectNode>();
                Set(page, "trainingNumber", i);
                Set(page, "canvasFrame", pages.gameObject);
                Set(page, "textParent", page.GetComponent<CanvasGroup>());
                // The inner Text object gets its own CanvasGroup, apart from the page's, so the
                // text can be faded on its own.
                GameObject text = UI("Text", page.transform, 0, 0, 800, 900, typeof(CanvasGroup));
                Set(page, "textGroup", text.GetComponent<CanvasGroup>());
                Set(page, "traininNameText", Label("Name", text.transform, "", 0, 350));
                Set(page, "trainingGuideText", Label("Guide", text.transform, "", 0, 250));
            }

            GameObject explanation = Hidden(UI("TrainingTutorialDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", explanation.transform, "Pick a drill, then its level.", 0, 150);
            Switch("CloseButton", explanation.transform, 0, -200, "OK", explanation, false);
            Set(manager, "trainingTutorialDialog", explanation);

            // The level dialog: three levels, one on at a time, and what the chosen one costs.
            GameObject dialog = Hidden(UI("LevelDialog", canvas.transform, 0, -200, 900, 700, typeof(Image)));
            // The Play button sits on the canvas, not in the dialog, so it shows the dialog first
            // and then calls LevelCheckButton.
            Button("PlayButton", canvas.transform, 0, -500, "Play", () => { dialog.SetActive(true); manager.LevelCheckButton(); });
            var group = UI("LevelToggles", dialog.transform, 0, 200, 800, 100, typeof(ToggleGroup)).GetComponent<ToggleGroup>();
            string[] levels = { "easy", "normal", "hard" };
            UnityEngine.Events.UnityAction[] changes = { manager.LevelEasy, manager.LevelNormal, manager.LevelHard };
            for (int i = 0; i < levels.Length; i++)
            {
                // x = -260 + 260 * i places the 240-wide toggles at -260, 0 and 260, leaving a 20
                // gap between them.
                Toggle toggle = UI(levels[i] + "Toggle", group.transform, -260 + 260 * i, 0, 240, 100, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
                Label("Label", toggle.transform, levels[i]);
                toggle.group = group;
                // The action is copied to a local so each listener keeps its own; a lambda reading
                // changes[i] would share the loop's i, which is 3 after the loop and out of range.
                UnityEngine.Events.UnityAction change = changes[i];
                // The listener ignores the new value, so the level's method also runs when its
                // toggle is switched off.
                toggle.onValueChanged.AddListener(on => change());
                Set(manager, levels[i] + "Toggle", toggle);
            }
            Set(manager, "usePointText", Label("UsePoint", dialog.transform, "", 0, 50));
            Set(manager, "notPointEnough", Hidden(Label("NotPointEnough", dialog.transform, "Not enough points", 0, -50).gameObject));
            Button start = Button("StartButton", dialog.transform, -200, -250, "Start", manager.LevelSelectButton);
            Set(manager, "startButtonImage", start.GetComponent<Image>());
            Set(manager, "coinNotEnoughDialog", Closable("CoinNotEnoughDialog", canvas.transform));
            Switch("CloseButton", dialog.transform, 200, -250, "Close", dialog, false);

            Button("RacketButton", canvas.transform, -350, -800, "Racket", manager.RacketSelectButton);
            Button("TitleButton", canvas.transform, 350, -800, "Title", manager.TitleButton);
        }
    }
}
