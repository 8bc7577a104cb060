using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The CPU battle: a hundred levels on four tabs of 25, each with its medals; the difficulty,
        /// first server and points choices; the debug panel.
        /// </summary>
        static void LevelSelectScene()
        {
            Basics();
            GameObject canvas = Canvas();
            var manager = Obj("LevelSelectManager", null, typeof(LevelSelectManager)).GetComponent<LevelSelectManager>();
            Counters(canvas.transform, DiamondTextSet.ItemType.Coin, DiamondTextSet.ItemType.Point, DiamondTextSet.ItemType.Life);

            // The tabs, levels 1-25 to 76-100; a white filter dims each tab but the open one.
            var filters = new GameObject[4];
            for (int i = 0; i < filters.Length; i++)
            {
                // A fresh copy for each pass, because the for loop's i is one variable shared by
                // all passes; a lambda capturing i would see 4 after the loop, for every tab.
                int tab = i;
                // Tab i covers levels 25i+1 to 25i+25, so tab 0 reads "1-25" and tab 3 reads
                // "76-100"; the tabs sit at x -390, -130, 130 and 390.
                Button button = Button("Tab" + (i + 1), canvas.transform, -390 + 260 * i, 750, (25 * i + 1) + "-" + (25 * i + 25), () => manager.EnemySelectButtonChenge(tab));
                filters[i] = UI("WhiteFilter", button.transform, 0, 0, 300, 100, typeof(Image));
                // The filter lies over the whole button, so it is kept out of raycasts and only
                // tints.
                filters[i].GetComponent<Image>().raycastTarget = false;
            }
            Set(manager, "tagsWhiteFilter", filters);

            // The level buttons, copied from one node.
            GameObject levels = UI("Levels", canvas.transform, -250, 0, 400, 1300, typeof(VerticalLayoutGroup));
            // This node is the one the manager copies, so everything a level row needs is hung on
            // it before it is handed over as enemySelectOriginal.
            var node = UI("LevelNode", levels.transform, 0, 0, 400, 52, typeof(Image), typeof(Button), typeof(LevelSelectNode)).GetComponent<LevelSelectNode>();
            Wire(node.GetComponent<Button>().onClick, node.EnemySet);
            Set(node, "frame", node.GetComponent<Image>());
            Set(node, "frame2", UI("Back", node.transform, -100, 0, 180, 46, typeof(Image)).GetComponent<Image>());
            Set(node, "levelText", Label("Level", node.transform, "", -100, 0));
            var backs = new Image[3];
            var medals = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // The three medal slots sit at x 60, 120 and 180, each medal inside its own back.
                backs[i] = UI("MedalBack" + (i + 1), node.transform, 60 + 60 * i, 0, 46, 46, typeof(Image)).GetComponent<Image>();
                medals[i] = UI("Medal" + (i + 1), backs[i].transform, 0, 0, 40, 40, typeof(Image));
            }
            Set(node, "medalBacks", backs);
            Set(node, "medals", medals);
            Set(node, "selectFrameColor", new Color(1f, 0.9f, 0.3f));
            Set(node, "selectBackColor", new Color(1f, 0.95f, 0.7f));
            Set(manager, "enemySelectOriginal", node);

            Set(manager, "difficultySetDropdown", Choice("DifficultyDropdown", canvas.transform, 300, 400, manager.DifficultySelectSet, "Easy", "Normal", "Hard", "Expert", "Master"));
            Set(manager, "firstServerSetDropdown", Choice("FirstServerDropdown", canvas.transform, 300, 250, manager.FirstServerSet, "Random", "You", "CPU"));
            Set(manager, "pointsSetDropdown", Choice("PointsDropdown", canvas.transform, 300, 100, manager.PointsSet));

            GameObject debug = UI("DebugUI", canvas.transform, 300, -150, 300, 100, typeof(Image));
            Button("ClearResetButton", debug.transform, 0, 0, "ClearReset", manager.ClearReset);
            Set(manager, "DebugUIs", debug);

            Button("BattleButton", canvas.transform, 300, -400, "Battle", manager.BattleStart);
            Button("RacketButton", canvas.transform, -350, -800, "Racket", manager.RacketSelectButton);
            Button("TitleButton", canvas.transform, 350, -800, "Title", manager.TitleButton);
        }

        /// <summary>A dropdown with the options given, telling its change to what it sets.</summary>
        static Dropdown Choice(string name, Transform parent, float x, float y, UnityEngine.Events.UnityAction<Dropdown> change, params string[] options)
        {
            Dropdown d = UI(name, parent, x, y, 400, 80, typeof(Image), typeof(Dropdown)).GetComponent<Dropdown>();
            // The caption shows the first option, or nothing when none is given, as for
            // PointsDropdown.
            d.captionText = Label("Caption", d.transform, options.Length > 0 ? options[0] : "");
            foreach (string option in options) d.options.Add(new Dropdown.OptionData(option));
            // The new index is dropped and the dropdown itself is passed on, so the handler reads
            // the value from it.
            d.onValueChanged.AddListener(v => change(d));
            return d;
        }
    }
}
