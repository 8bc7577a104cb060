/*
 * Builds the world ranking scene from code: a camera and event system, a canvas, a RankingManager
 * at the root, and the UI that the manager and its single row template are given. RankingScene
 * makes one row inside the scroll list's content and hands it to the manager as
 * rankingNodeOriginal, along with the shared parameter panel, the globe and the name dialog.
 * UserSettingDialog, Parameters and Globe each build one part and return the component the caller
 * stores. The stage select scene also calls Parameters and Globe, so a change to either affects
 * both scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The world ranking: one row a CPU player and the player's own, in a list whose centred row
        /// shows its parameters, country and racket; the name and country dialog and the debug panel.
        /// </summary>
        static void RankingScene()
        {
            Basics();
            GameObject canvas = Canvas();
            var manager = Obj("RankingManager", null, typeof(RankingManager)).GetComponent<RankingManager>();
            // The parameter panel is made before the list so that the row template below can be
            // given this same instance.
            ParameterCheck parameters = Parameters(canvas.transform, 0, -250);
            Set(manager, "globe", Globe());
            Set(manager, "racketModelCheck", Obj("RacketModelCheck"));

            // The list, one row 100 high; the row in the frame is the one chosen.
            ScrollRect list = Scroll("RankingList", canvas.transform, 0, 300, 800, 100, true);
            // The manager receives the list content's VerticalLayoutGroup; GetComponent gives null
            // if the content carries none.
            Set(manager, "rankingContent", list.content.GetComponent<VerticalLayoutGroup>());
            Set(manager, "scrollbar", list.verticalScrollbar);
            // Only this one row is built, under list.content and at the same 800 by 100 size as
            // the list.
            var row = UI("RankingNode", list.content, 0, 0, 800, 100, typeof(Ranking)).GetComponent<Ranking>();
            // manager is a public field on Ranking and is set directly; the other row references
            // go through Set.
            row.manager = manager;
            // NodeParent is offset 50 to the right of the row, and every visible part of the row
            // is placed relative to it, so moving it moves them all together.
            GameObject node = UI("NodeParent", row.transform, 50, 0, 800, 100);
            Set(row, "nodeParent", node);
            Set(row, "nodeFrame", UI("Frame", node.transform, 0, 0, 800, 100, typeof(Image)).GetComponent<Image>());
            // The row reads left to right: rank label at x -300, flag at -180, name at 50, racket
            // icon at 330. The labels start empty.
            Set(row, "rankingNumberText", Label("Rank", node.transform, "", -300, 0));
            Set(row, "countryImage", UI("Flag", node.transform, -180, 0, 80, 60, typeof(Image)).GetComponent<Image>());
            Set(row, "nameText", Label("Name", node.transform, "", 50, 0));
            Set(row, "RacketOpenImage", Hidden(UI("RacketOpenImage", node.transform, 330, 0, 80, 80, typeof(Image))));
            // The lock image covers the whole row, 800 by 100 at its centre, and starts hidden.
            GameObject locked = Hidden(UI("Lock", node.transform, 0, 0, 800, 100, typeof(Image)));
            Set(row, "selectLock", locked);
            Set(row, "selectColor", new Color(1f, 0.9f, 0.3f));
            Set(row, "parameterCheck", parameters);
            // canvasFrame is the ScrollRect's own GameObject, not its content.
            Set(row, "canvasFrame", list.gameObject);
            Set(manager, "rankingNodeOriginal", row);

            // The tutorial dialog starts hidden. Its OK Switch passes false, the same value the
            // other close buttons in these scenes pass.
            GameObject explanation = Hidden(UI("RankingTutorialDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", explanation.transform, "Beat the player above you to climb the world ranking.", 0, 150);
            Switch("CloseButton", explanation.transform, 0, -200, "OK", explanation, false);
            Set(manager, "rankingTutorialDialog", explanation);
            Set(manager, "userSettingDialog", UserSettingDialog(canvas.transform));

            GameObject debug = UI("DebugUI", canvas.transform, 350, -550, 300, 100, typeof(Image));
            InputField rank = UI("RankingInput", debug.transform, 0, 0, 300, 80, typeof(InputField)).GetComponent<InputField>();
            // The end-edit text goes through int.Parse. Typing 5 calls RankingSet(5). Empty or
            // non-numeric text makes int.Parse throw, and then RankingSet is not reached.
            rank.onEndEdit.AddListener(v => manager.RankingSet(int.Parse(v)));
            Set(manager, "debugUI", debug);

            // The four buttons pass the manager's methods directly as their click actions.
            Button("BattleButton", canvas.transform, 0, -600, "Battle", manager.BattleStart);
            Button("RacketButton", canvas.transform, -350, -800, "Racket", manager.RacketSelect);
            Button("TitleButton", canvas.transform, 350, -800, "Title", manager.TitleButton);
            Button("UserSettingButton", canvas.transform, 350, 800, "Name", manager.UserSettingCheck);
        }

        /// <summary>The name and country dialog: the flags in a sideways list, the name field, the save button.</summary>
        static GameObject UserSettingDialog(Transform canvas)
        {
            // The dialog's object carries both the background Image and the UserDataSetting
            // component, and it starts hidden.
            GameObject dialog = Hidden(UI("UserSettingDialog", canvas, 0, 0, 900, 900, typeof(Image), typeof(UserDataSetting)));
            var setting = dialog.GetComponent<UserDataSetting>();
            // The country list passes false where the ranking list passes true. Its frame is one
            // 150 by 150 cell wide.
            ScrollRect countries = Scroll("CountryList", dialog.transform, 0, 200, 150, 150, false);
            Set(setting, "scrollbar", countries.horizontalScrollbar);
            // One flag cell is built and stored as countrySetOriginal. Its own Button calls
            // CountrySetButton on the same CountrySet.
            var country = UI("CountryNode", countries.content, 0, 0, 150, 150, typeof(Image), typeof(Button), typeof(CountrySet)).GetComponent<CountrySet>();
            Wire(country.GetComponent<Button>().onClick, country.CountrySetButton);
            Set(country, "countryImage", UI("Flag", country.transform, 0, 0, 120, 90, typeof(Image)).GetComponent<Image>());
            // selectFrame is a public field set directly. It covers the whole cell and starts
            // hidden, and on the next line its raycastTarget is turned off so the frame itself
            // takes no pointer hits.
            country.selectFrame = Hidden(UI("SelectFrame", country.transform, 0, 0, 150, 150, typeof(Image))).GetComponent<Image>();
            country.selectFrame.raycastTarget = false;
            Set(setting, "countrySetOriginal", country);

            InputField name = UI("NameInput", dialog.transform, 0, 0, 600, 80, typeof(Image), typeof(InputField)).GetComponent<InputField>();
            // The typed text v is dropped and PlayerNameInput is called with nothing. The field is
            // also stored as playerNameInput.
            name.onEndEdit.AddListener(v => setting.PlayerNameInput());
            Set(setting, "playerNameInput", name);
            // Save calls DataSetButton first and then hides the dialog. Close only hides it.
            Button("SaveButton", dialog.transform, -200, -300, "OK", () => { setting.DataSetButton(); dialog.SetActive(false); });
            Switch("CloseButton", dialog.transform, 200, -300, "Close", dialog, false);
            return dialog;
        }

        /// <summary>The four parameter bars of the chosen player, each with its question mark.</summary>
        static ParameterCheck Parameters(Transform parent, float x, float y)
        {
            var check = UI("ParameterCheck", parent, x, y, 600, 300, typeof(ParameterCheck)).GetComponent<ParameterCheck>();
            // Each name drives three things: the label text, the bar object's name and the field
            // name. For example, "power" fills powerPara with the Image of powerBar.
            string[] bars = { "power", "spin", "control", "stamina" };
            var marks = new GameObject[bars.Length];
            for (int i = 0; i < bars.Length; i++)
            {
                // Rows step down by 80 from y 120: power at 120, spin at 40, control at -40,
                // stamina at -120.
                Label(bars[i], check.transform, bars[i], -200, 120 - 80 * i);
                Set(check, bars[i] + "Para", UI(bars[i] + "Bar", check.transform, 100, 120 - 80 * i, 400, 40, typeof(Image)).GetComponent<Image>());
                // Each question mark sits at its bar's own position, x 100, on top of the bar.
                // marks keeps the same order as bars.
                marks[i] = Label("QuestionMark", check.transform, "?", 100, 120 - 80 * i).gameObject;
            }
            Set(check, "paraQuestionMarks", marks);
            return check;
        }

        /// <summary>The globe: it turns to a country's angle, each country 20 degrees further round.</summary>
        static GlobeMotion Globe()
        {
            var globe = Obj("Globe", null, typeof(GlobeMotion)).GetComponent<GlobeMotion>();
            Set(globe, "particle", Obj("Particle", globe.transform));
            Set(globe, "anim", Obj("GlobeModel", globe.transform, typeof(MeshRenderer), typeof(Animator)).GetComponent<Animator>());
            // The angle count is the number of Country enum values, one angle per value. For
            // example, index 3 gets -60 degrees about the y axis.
            int countries = System.Enum.GetValues(typeof(AIParameter.Country)).Length;
            var angles = new Vector3[countries];
            for (int i = 0; i < countries; i++) angles[i] = new Vector3(0, -20f * i, 0);
            Set(globe, "countryAngles", angles);
            return globe;
        }
    }
}
