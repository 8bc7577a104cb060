/*
 * Builds the title scene: a TitleManager at the root and the canvas UI it is linked to, plus
 * helpers for the larger parts. TitleScene makes the mode buttons, counters and simple dialogs
 * itself. It calls SettingDialog, RateDialog and LoginBonus, which attach their own components
 * (SettingManager, RateDialogTitle, LoginBonusManager) and either store what the title needs or
 * return it. The stage select scene also calls Counters. Button actions are either the managers'
 * methods or short lambdas that make a call and then hide their dialog.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>The title: the mode buttons, the counters, the dialogs, the login bonus and the debug panel.</summary>
        static void TitleScene()
        {
            Basics();
            GameObject canvas = Canvas();
            var title = Obj("TitleManager", null, typeof(TitleManager)).GetComponent<TitleManager>();
            // A LifeManager object is created, but no reference to it is kept here.
            Obj("LifeManager", null, typeof(LifeManager));

            Set(title, "titleLogo", UI("TitleLogo", canvas.transform, 0, 700, 800, 300, typeof(Image)).GetComponent<Image>());
            Set(title, "playerRacketModel", Obj("PlayerRacketModel", canvas.transform));

            // The mode buttons, top to bottom; the server may move one to the top.
            GameObject buttons = UI("Buttons", canvas.transform, 0, 0, 300, 800, typeof(VerticalLayoutGroup));
            // The VerticalLayoutGroup positions these buttons by creation order, so the 0,0
            // positions passed in do not decide where they appear. The world tour and stage
            // buttons start with empty text; the title receives their Text components.
            Button worldTour = Button("WorldTourButton", buttons.transform, 0, 0, "", title.GameButton);
            Button stage = Button("StageButton", buttons.transform, 0, 0, "", title.StageSelectButton);
            Set(title, "worldTourButton", worldTour.gameObject);
            Set(title, "worldTourButtonText", worldTour.GetComponentInChildren<Text>());
            Set(title, "stageButtonText", stage.GetComponentInChildren<Text>());
            // Only the CPU battle button's object is stored. The Challenge, Ranking and Racket
            // buttons are not handed to the title.
            Set(title, "cpuBattleButton", Button("CPUBattleButton", buttons.transform, 0, 0, "CPU Battle", title.LevelSelectButton).gameObject);
            Button("ChallengeButton", buttons.transform, 0, 0, "Challenge", title.ChallengeSelectButton);
            Button("RankingButton", buttons.transform, 0, 0, "Ranking", title.RankingButton);
            Button("RacketButton", buttons.transform, 0, 0, "Racket", title.RacketSelectButton);

            // Coin, point and life counters. Their x positions come from Counters, from each
            // item's enum value.
            Counters(canvas.transform, DiamondTextSet.ItemType.Coin, DiamondTextSet.ItemType.Point, DiamondTextSet.ItemType.Life);

            GameObject notice = Hidden(UI("NoticeDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", notice.transform, "Points are now coins.");
            Switch("CloseButton", notice.transform, 0, -200, "OK", notice, false);
            Set(title, "noticeDialog", notice);

            GameObject tutorial = Hidden(UI("TutorialDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", tutorial.transform, "Play the tutorial?", 0, 150);
            Button("PlayButton", tutorial.transform, -200, -200, "Play", title.TutorialMove);
            // Skip calls TutorialSkip and then hides the dialog. Play only calls TutorialMove and
            // does not hide the dialog here.
            Button("SkipButton", tutorial.transform, 200, -200, "Skip", () => { title.TutorialSkip(); tutorial.SetActive(false); });
            Set(title, "tutorialDealog", tutorial);

            GameObject exit = Hidden(UI("ExitDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", exit.transform, "Quit the game?", 0, 150);
            // Yes calls Application.Quit, which has no effect when running in the Unity editor.
            Button("YesButton", exit.transform, -200, -200, "Yes", Application.Quit);
            Switch("NoButton", exit.transform, 200, -200, "No", exit, false);
            Set(title, "exitDialog", exit);

            GameObject worldTourMove = Hidden(UI("WorldTourMoveDialog", canvas.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", worldTourMove.transform, "Take on the world tour!", 0, 150);
            // Go calls the same GameButton as the world tour mode button.
            Button("GoButton", worldTourMove.transform, -200, -200, "Go", title.GameButton);
            Switch("CloseButton", worldTourMove.transform, 200, -200, "Later", worldTourMove, false);
            Set(title, "worldTourMoveDialog", worldTourMove);

            // SettingDialog stores its manager on title itself and returns nothing. RateDialog
            // returns its component for this line to store.
            SettingDialog(canvas.transform, title);
            Set(title, "rateDialogTitle", RateDialog(canvas.transform));
            // LoginBonus keeps no link to title; its manager sits on its own object under the
            // canvas.
            LoginBonus(canvas.transform);

            // The debug panel and the button that shows it; the drills start only with debug on, so their button is here.
            GameObject debug = Hidden(UI("DebugUI", canvas.transform, 0, 0, 1000, 1000, typeof(Image)));
            // Each entry is both the name of a method on TitleManager and that button's label.
            string[] debugButtons = { "CoinAdd", "PointAdd", "LifeAdd", "LifeNon", "CurrencyReset", "AllRacketOpen", "RankingTop", "RacketDelete", "AllReset", "StageOpen", "GlobeMove", "PlaneCheckMove", "TrainingButton" };
            for (int i = 0; i < debugButtons.Length; i++)
            {
                // CreateDelegate binds by name to a parameterless void instance method on title.
                // If the name is missing or the signature differs, it throws ArgumentException and
                // the scene build stops at this entry.
                var method = (UnityEngine.Events.UnityAction)System.Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), title, debugButtons[i]);
                // Two columns with rows 100 apart: x is -200 for even i and 200 for odd, and y is
                // 400 - 100*(i/2). For example, i 5 (AllRacketOpen) gives x 200, y 200, and the
                // last entry, i 12, gives x -200, y -200, just above the input at -400. "Button"
                // is appended unless the name already ends in it, so CoinAdd becomes CoinAddButton
                // while TrainingButton stays as it is.
                Button(debugButtons[i].EndsWith("Button") ? debugButtons[i] : debugButtons[i] + "Button", debug.transform, i % 2 == 0 ? -200 : 200, 400 - 100 * (i / 2), debugButtons[i], method);
            }
            Set(title, "stageOpenInput", UI("StageOpenInput", debug.transform, 0, -400, 300, 80, typeof(InputField)).GetComponent<InputField>());
            Set(title, "debugUI", debug);
            // The button that shows the debug panel is itself hidden at first.
            Set(title, "debugChengeUI", Hidden(Button("DebugChengeButton", canvas.transform, 450, -900, "Debug", title.DebugChenge).gameObject));
        }

        /// <summary>The counters of coins, points or lives, across the top.</summary>
        static void Counters(Transform canvas, params DiamondTextSet.ItemType[] items)
        {
            foreach (DiamondTextSet.ItemType item in items)
            {
                // x is -350 + 350 times the item's enum value, so values 0, 1 and 2 land at -350,
                // 0 and 350 whatever order items are passed in. All counters sit at y 900.
                var counter = Label(item.ToString(), canvas, "", -350 + 350 * (int)item, 900).gameObject.AddComponent<DiamondTextSet>();
                counter.itemType = item;
                // uILabel is the Text that Label made on the same object the counter was added to.
                Set(counter, "uILabel", counter.GetComponent<Text>());
            }
        }

        /// <summary>The settings: language, grip position and the tutorial picker.</summary>
        static void SettingDialog(Transform canvas, TitleManager title)
        {
            // The dialog's object also carries SettingManager, and that component is what title
            // receives.
            GameObject dialog = Hidden(UI("SettingDialog", canvas, 0, 0, 1000, 1400, typeof(Image), typeof(SettingManager)));
            Set(title, "settingManager", dialog.GetComponent<SettingManager>());
            // The Settings button sits on the canvas, not inside the dialog, and passes true where
            // the close buttons pass false.
            Switch("SettingButton", canvas, -450, -900, "Settings", dialog, true);
            // The two language buttons differ only in the index they give LanguageChenge, 0 or 1.
            Button("JapaneseButton", dialog.transform, -200, 550, "日本語", () => title.LanguageChenge(0));
            Button("EnglishButton", dialog.transform, 200, 550, "English", () => title.LanguageChenge(1));

            GameObject grip = UI("GripPanel", dialog.transform, 0, 150, 900, 500, typeof(RacketModelPosSet));
            var posSet = grip.GetComponent<RacketModelPosSet>();
            Set(posSet, "racketImage", UI("RacketImage", grip.transform, 0, 100, 100, 200, typeof(Image)).transform);
            Slider x = UI("PosXSlider", grip.transform, 0, -50, 600, 40, typeof(Slider)).GetComponent<Slider>();
            Slider y = UI("PosYSlider", grip.transform, 0, -120, 600, 40, typeof(Slider)).GetComponent<Slider>();
            // Both sliders run from 0 to 10; minValue keeps the Slider default of 0.
            x.maxValue = y.maxValue = 10;
            // The listeners ignore the new value v and pass the slider itself to RacketGripPosXSet
            // and RacketGripPosYSet.
            x.onValueChanged.AddListener(v => posSet.RacketGripPosXSet(x));
            y.onValueChanged.AddListener(v => posSet.RacketGripPosYSet(y));
            Set(posSet, "posXSlider", x);
            Set(posSet, "posYSlider", y);
            Button("SaveButton", grip.transform, 0, -200, "Save", posSet.SaveModelPos);

            GameObject picker = Hidden(UI("TutorialSelectDialog", dialog.transform, 0, -300, 900, 500, typeof(Image)));
            Switch("TutorialButton", dialog.transform, -200, -550, "Tutorial", picker, true);
            for (int i = 0; i < 5; i++)
            {
                // number copies i for the lambda. The loop's i is one variable shared by every
                // iteration, so capturing i directly would give 5 to every button.
                int number = i;
                // Buttons sit at x -300, -150, 0, 150 and 300. They are labelled 1 to 5 but pass 0
                // to 4. At 140 wide on a 150 step, each leaves a gap of 10.
                Button step = Button("Tutorial" + i + "Button", picker.transform, -300 + 150 * i, 0, (i + 1).ToString(), () => title.TutorialSelectMove(number));
                ((RectTransform)step.transform).sizeDelta = new Vector2(140, 100);
            }
            // The picker and the settings dialog each have a child named CloseButton; only their
            // parents tell them apart.
            Switch("CloseButton", picker.transform, 0, -180, "Close", picker, false);
            Set(title, "tutorialSelectDialog", picker);
            Switch("CloseButton", dialog.transform, 200, -550, "Close", dialog, false);
        }

        /// <summary>The rate prompt and its three answers.</summary>
        static RateDialogTitle RateDialog(Transform canvas)
        {
            // RateDialogTitle sits on an object under the canvas, and the prompt is built as a
            // child of that object.
            var rate = Obj("RateDialogTitle", canvas, typeof(RateDialogTitle)).GetComponent<RateDialogTitle>();
            Set(rate, "rateDialog", RatePrompt("RateDialog", rate.transform, rate.RateButton, rate.LaterButton, rate.NeverButton));
            Set(rate, "storeUrl", "market://details");
            return rate;
        }

        /// <summary>A rate prompt, hidden, with its three answers.</summary>
        static GameObject RatePrompt(string name, Transform parent, UnityAction rate, UnityAction later, UnityAction never)
        {
            // The prompt starts hidden. Its three buttons run whatever actions the caller passed,
            // which here are RateDialogTitle's own methods.
            GameObject dialog = Hidden(UI(name, parent, 0, 0, 800, 600, typeof(Image)));
            Label("Text", dialog.transform, "Enjoying the game? Rate it!", 0, 150);
            Button("RateButton", dialog.transform, -250, -200, "Rate", rate);
            Button("LaterButton", dialog.transform, 0, -200, "Later", later);
            Button("NeverButton", dialog.transform, 250, -200, "Never", never);
            return dialog;
        }

        /// <summary>The login bonus: the day's gift and the seven-day calendar, built from one day cell.</summary>
        static void LoginBonus(Transform canvas)
        {
            var bonus = Obj("LoginBonusManager", canvas, typeof(LoginBonusManager)).GetComponent<LoginBonusManager>();
            // Only one gift sprite is added, so index 0 of giftSpriteList is the coin.
            bonus.giftSpriteList.Add(Sprite("Coin"));
            GameObject dialog = Hidden(UI("LoginBonusDialog", canvas, 0, 0, 1000, 1000, typeof(Image)));
            Set(bonus, "loginBonusDialog", dialog);
            Set(bonus, "coinGetImage", UI("CoinGetImage", dialog.transform, 0, 300, 100, 100, typeof(Image)).GetComponent<Image>());
            Set(bonus, "coinGetNumText", Label("CoinGetNumText", dialog.transform, "", 0, 200));
            Set(bonus, "totalText", Label("TotalText", dialog.transform, "", 0, 420));
            Set(bonus, "continuousText", Label("ContinuousText", dialog.transform, "", 0, 360));
            Set(bonus, "coinGetText", Label("CoinGetText", dialog.transform, "", 0, 120));

            // The calendar is 980 wide, room for seven 140-wide day cells side by side in the
            // HorizontalLayoutGroup.
            GameObject calendar = UI("Calendar", dialog.transform, 0, -100, 980, 140, typeof(HorizontalLayoutGroup));
            // Only this one day cell is built, and it is stored as loginBonusIconOriginal.
            var day = UI("DayIcon", calendar.transform, 0, 0, 140, 140, typeof(LoginBonusIcon)).GetComponent<LoginBonusIcon>();
            // The three state images each cover the whole cell. Only object1 starts shown; object2
            // and object3 start hidden.
            day.object1 = UI("Coming", day.transform, 0, 0, 140, 140, typeof(Image));
            day.object2 = Hidden(UI("Got", day.transform, 0, 0, 140, 140, typeof(Image)));
            day.object3 = Hidden(UI("Taken", day.transform, 0, 0, 140, 140, typeof(Image)));
            // coinParent holds the gift picture at x -30 and its count at x 30, 40 below the
            // cell's centre.
            day.coinParent = UI("Gift", day.transform, 0, -40, 140, 60);
            day.giftImage = UI("GiftImage", day.coinParent.transform, -30, 0, 50, 50, typeof(Image)).GetComponent<Image>();
            day.numText = Label("NumText", day.coinParent.transform, "", 30, 0);
            Set(bonus, "loginBonusIconOriginal", day);
            Switch("CloseButton", dialog.transform, 0, -400, "OK", dialog, false);

            // These two dialogs are empty hidden panels placed on the canvas, outside the login
            // bonus dialog.
            Set(bonus, "hintAdMobDialog", Hidden(UI("HintAdMobDialog", canvas, 0, 0, 800, 600, typeof(Image))));
            Set(bonus, "rewardGetDialog", Hidden(UI("RewardGetDialog", canvas, 0, 0, 800, 600, typeof(Image))));
        }
    }
}
