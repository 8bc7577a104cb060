/*
 * Builds the drill and tutorial scene: the table, net and court, a TrainingGameController at the
 * root, and the rackets, checks, UI and debug parts linked to it. TrainingScene makes the court
 * and rackets first, then TrainingCheck and RallyCheck, then hands the canvas to TrainingDialogs
 * and TutorialParts. Several parts point back at each other, such as the enemy and TrainingCheck,
 * or the controller and TutorialCheck. The last helpers build the three drill targets as prefabs;
 * Breakable gives the break and spin targets the same collider, panel and fragments.
 * StageResultDialog and StageContents fill the result and contents panels.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// The drills and the tutorial: the table, the ball, the player's racket and the CPU's, the
        /// drills' targets, the time, hint and count, the result, continue and shop dialogs, and for
        /// the tutorial its checks, demo and dialogs.
        /// </summary>
        static void TrainingScene()
        {
            // Only the event system from Basics is made here; no Main Camera object is created.
            // The blur further down goes on court.camera.
            Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));
            Obj("Stage", null, typeof(MeshRenderer));
            // The table is 1.525 by 2.74, the width and length in metres of a table tennis table.
            TablePart("Table", null, 0, 0, 1.525f, 2.74f);
            Net(null);
            GameObject canvas = Canvas();
            var training = Obj("TrainingGameController", null, typeof(TrainingGameController)).GetComponent<TrainingGameController>();
            CourtParts court = Court(training, "trainingGameController");
            // The court's bound mark gets the BoundMark tag and a trigger box 0.05 square and 0.01
            // high, left disabled.
            GameObject bound = court.bound.gameObject;
            bound.tag = "BoundMark";
            var boundCollider = bound.AddComponent<BoxCollider>();
            boundCollider.size = new Vector3(0.05f, 0.01f, 0.05f);
            boundCollider.isTrigger = true;
            boundCollider.enabled = false;
            Set(training, "ball", court.ball);
            Set(training, "boundMark", bound);

            // The rackets come before the tutorial's checks, whose Awake sets the CPU's AI.
            var player = PlayerRacket<RacketTraining>(court, "trainingGameController", training);
            // This Animator is the one the demo later receives as playerAnimator.
            Animator playerAnimator = player.gameObject.AddComponent<Animator>();
            var enemy = EnemyRacket<EnemyRacketTraining>(court, "trainingGameController", training, player);
            enemy.aiNumber = 0;
            // The practice partner reaches higher than a match's CPU, to return the player's high balls.
            Set(enemy, "collidePosition", new Vector3(0.4f, 0.8f, 0.3f));
            // spinAimPositions gets four points at the root, SpinAim1 to SpinAim4. Their x values
            // come from aims in order (-0.3, 0.3, -0.5, 0.5); all share y 0.76 and z -0.9.
            enemy.spinAimPositions = new Transform[4];
            float[] aims = { -0.3f, 0.3f, -0.5f, 0.5f };
            for (int i = 0; i < aims.Length; i++)
            {
                enemy.spinAimPositions[i] = Obj("SpinAim" + (i + 1), null).transform;
                enemy.spinAimPositions[i].position = new Vector3(aims[i], 0.76f, -0.9f);
            }
            Set(training, "enemy", enemy);

            // TrainingCheck and the enemy are linked both ways, through check.enemy and
            // enemy.trainingCheck, and the controller keeps the check as well.
            var check = Obj("TrainingCheck", null, typeof(TrainingCheck)).GetComponent<TrainingCheck>();
            Set(check, "trainingGameController", training);
            Set(check, "enemy", enemy);
            Set(check, "ball", court.ball);
            Set(check, "player", player);
            // The three drill targets are prefabs built by the helpers below and handed to the
            // check.
            Set(check, "breakObjePre", BreakTarget());
            Set(check, "snipeingObje", SnipeZone());
            Set(check, "spinCheckObje", SpinTarget());
            Set(enemy, "trainingCheck", check);
            Set(training, "trainingCheck", check);
            // RallyCheck starts hidden. It gets the check, and the controller as its
            // gameControllerBase.
            var rally = Hidden(Obj("RallyCheck", null, typeof(RallyCheck))).GetComponent<RallyCheck>();
            Set(rally, "check", check);
            Set(rally, "gameControllerBase", training);
            Set(training, "rallyCheck", rally);

            // The time, the hint, the count and the count down.
            GameObject timePanel = Hidden(UI("TimePanel", canvas.transform, 0, 850, 300, 100, typeof(Image)));
            Set(training, "timeText", Label("Time", timePanel.transform, ""));
            // The hint, clear count and start count labels start hidden. startCount stores the
            // GameObject; the other two store the Text.
            Set(training, "trainingHintText", Hidden(Label("Hint", canvas.transform, "", 0, 700).gameObject).GetComponent<Text>());
            Set(training, "clearCheckText", Hidden(Label("ClearCheck", canvas.transform, "", 350, 850).gameObject).GetComponent<Text>());
            Set(training, "startCount", Hidden(Label("StartCount", canvas.transform, "3 2 1", 0, 300).gameObject));

            // trainingSelectButton is the holder object, not the pause button inside it.
            GameObject buttons = UI("TrainingButtons", canvas.transform, 450, 880, 100, 100);
            // The pause button's object is passed on to TutorialParts, which gives it to the demo
            // as pauseButton.
            Button pause = Button("PauseButton", buttons.transform, 0, 0, "||", training.PauseButton);
            Set(training, "trainingSelectButton", buttons);
            Set(training, "tutorialEndButton", Hidden(Button("TutorialEndButton", canvas.transform, 400, 700, "End", training.TutorialEndButton).gameObject));
            // These two helpers use the check, the rackets and the court made above, so they come
            // after them.
            TrainingDialogs(canvas.transform, training, check);
            TutorialParts(canvas.transform, training, player, enemy, court, playerAnimator, pause.gameObject);

            // Two AdInterstitial components, each on its own root object: one stored for the stage
            // and one for the world tour.
            Set(training, "adInterstitialStage", Obj("AdInterstitialStage", null, typeof(AdInterstitial)).GetComponent<AdInterstitial>());
            Set(training, "adInterstitialWorldTour", Obj("AdInterstitialWorldTour", null, typeof(AdInterstitial)).GetComponent<AdInterstitial>());

            // The debug parent: its buttons, panel and sub cameras.
            GameObject debug = UI("DebugButtons", canvas.transform, -400, 0, 200, 600);
            Set(training, "debugParent", debug);
            Button("DebugUIButton", debug.transform, 0, 250, "Debug", training.DebugUIActiveChenge);
            Button("SubCameraButton", debug.transform, 0, 150, "SubCam", training.SubCameraActiveChenge);
            Button("SubCameraChengeButton", debug.transform, 0, 50, "Cam", training.SubCameraChenge);
            // The debug panel starts hidden and sits on the canvas, apart from the debug button
            // holder.
            Set(training, "debugUIParent", Hidden(UI("DebugUI", canvas.transform, 0, -400, 1000, 800, typeof(Image))));
            // The sub cameras share a hidden parent. SubCamera2 is hidden too, so showing the
            // parent shows SubCamera1 alone.
            GameObject subCameras = Hidden(Obj("SubCameras"));
            Set(training, "subCameraParent", subCameras);
            Set(training, "subcamera1", Obj("SubCamera1", subCameras.transform, typeof(Camera)));
            Set(training, "subcamera2", Hidden(Obj("SubCamera2", subCameras.transform, typeof(Camera))));
        }

        /// <summary>The result, the retraining and retry buttons, continue, the shops, pause, the stage contents panel.</summary>
        static void TrainingDialogs(Transform canvas, TrainingGameController training, TrainingCheck check)
        {
            // Next is passed on its own; Retry, StageSelect and Title go in as label and action
            // tuples.
            StageResult result = StageResultDialog(canvas, training.NextLevelButton, ("Retry", training.TrainingResetButton),
                ("StageSelect", training.StageSelectButton), ("Title", training.TitleButton));
            // The result dialog is given to the check, not to the controller.
            Set(check, "resultDialog", result);
            Button retraining = Button("RetrainingButton", result.transform, 300, -400, "Retrain", training.Retraining);
            Set(training, "retryButton", retraining.gameObject);
            Set(training, "retryButtonImage", retraining.GetComponent<Image>());
            // The cost label is a child of the retrain button, 60 below its centre.
            Set(training, "costPointText", Label("CostPoint", retraining.transform, "", 0, -60));
            // The no-points replacement sits at the retrain button's own position, 300, -400 on
            // the result dialog, and starts hidden.
            Set(training, "retryButton_nonPoint", Hidden(UI("RetrainingButtonNonPoint", result.transform, 300, -400, 300, 100, typeof(Image))));

            // ContinueDialog returns the dialog, and through out parameters its message label and
            // its needed-coin label.
            GameObject continueDialog = ContinueDialog(canvas, training.Continue, training.ContinueCancel, out Text text, out Text needCoin);
            Set(training, "continueText", text);
            Set(training, "needCoinText", needCoin);
            Set(training, "continueDialog", continueDialog);
            Set(training, "coinShop", Closable("CoinShop", canvas));
            Set(training, "lifeShopDialog", Closable("LifeShopDialog", canvas));

            GameObject pauseDialog = Hidden(UI("PauseDialog", canvas, 0, 0, 800, 800, typeof(Image)));
            // Resume calls the same PauseButton as the pause button in the game view.
            Button("ResumeButton", pauseDialog.transform, 0, 250, "Resume", training.PauseButton);
            Button("StageSelectButton", pauseDialog.transform, 0, 100, "Stages", training.PauseStageSelectButton);
            Button("TitleButton", pauseDialog.transform, 0, -50, "Title", training.TitleButton);
            Set(training, "PauseDialog", pauseDialog);
            Set(training, "stageContensCheck", StageContents(canvas));
        }

        /// <summary>
        /// The tutorial: its checks and their count, the demo (the demo racket under its camera, the
        /// blur, the demo text and the tap that ends it), the five dialogs and the coin notice.
        /// </summary>
        static void TutorialParts(Transform canvas, TrainingGameController training, RacketTraining player, EnemyRacketTraining enemy, CourtParts court, Animator playerAnimator, GameObject pause)
        {
            // TutorialCheck starts hidden. enemy is a public field set directly; the other
            // references go through Set.
            var tutorial = Hidden(Obj("TutorialCheck", null, typeof(TutorialCheck))).GetComponent<TutorialCheck>();
            Set(tutorial, "trainingGameController", training);
            Set(tutorial, "player", player);
            tutorial.enemy = enemy;
            Set(tutorial, "ball", court.ball);
            Set(training, "tutorialCheck", tutorial);
            GameObject ui = Hidden(UI("TutorialUI", canvas, 0, 600, 800, 200));
            Set(training, "tutorialUIParent", ui);
            Set(tutorial, "countText", Label("Count", ui.transform, "", -250, 0));
            Set(tutorial, "clearUI", Label("Clear", ui.transform, "Clear!", 0, -100).gameObject);
            Set(tutorial, "addCheckUI", Hidden(Label("AddCheck", ui.transform, "+1", 0, 0).gameObject));
            // The Next button starts hidden. The check keeps its Image rather than the Button,
            // together with an orange colour of RGB 1, 0.6, 0.1.
            Button next = Hidden(Button("NextTutorialButton", ui.transform, 250, 0, "Next", tutorial.TutorialNextSkip).gameObject).GetComponent<Button>();
            Set(tutorial, "nextTutorialButton", next.GetComponent<Image>());
            Set(tutorial, "nextTutorialOrangeColor", new Color(1f, 0.6f, 0.1f));

            var demo = Obj("DemoController", null, typeof(DemoController)).GetComponent<DemoController>();
            Set(training, "tutorialDemoObje", demo.gameObject);
            Set(demo, "playerRacket", player);
            Set(demo, "trainingGameController", training);
            Set(demo, "ball", court.ball);
            Set(demo, "playerAnimator", playerAnimator);
            Set(demo, "pauseButton", pause);
            // The Blur component is added to the court camera's object.
            Set(demo, "cameraBlur", court.camera.gameObject.AddComponent<Blur>());
            GameObject demoCamera = Obj("DemoCamera", demo.transform, typeof(Camera));
            Set(demo, "demoCamera", demoCamera);
            // The demo racket is a child of the demo camera, at 0.5 below and 1 ahead in the
            // camera's local space, so it moves with that camera.
            GameObject demoRacket = Obj("DemoRacket", demoCamera.transform, typeof(Animator), typeof(DemoPlayerRacket));
            demoRacket.transform.localPosition = new Vector3(0, -0.5f, 1f);
            Set(demoRacket.GetComponent<DemoPlayerRacket>(), "animator", demoRacket.GetComponent<Animator>());
            Set(demo, "demoPlayerRacket", demoRacket.GetComponent<DemoPlayerRacket>());

            // DemoUIs fills a 1080 by 1920 area. Its child PlayDemoUIs starts shown and
            // NonPlayDemoUIs starts hidden.
            GameObject demoUis = UI("DemoUIs", canvas, 0, 0, 1080, 1920);
            Set(demo, "demoUis", demoUis);
            var demoText = UI("DemoPlayText", demoUis.transform, 0, 500, 900, 100, typeof(DemoPlayText)).GetComponent<DemoPlayText>();
            Set(demoText, "demoText", Label("Text", demoText.transform, ""));
            Set(demo, "demoPlayText", demoText);
            GameObject play = UI("PlayDemoUIs", demoUis.transform, 0, 0, 1080, 1920);
            Set(demo, "playDemoUis", play);
            // The tap that ends the demo covers the screen; it draws nothing.
            Button tap = UI("DemoTapArea", play.transform, 0, 0, 1080, 1920, typeof(ButtonExpansion), typeof(Button)).GetComponent<Button>();
            // A tap anywhere on the area calls demo.Disable.
            Wire(tap.onClick, demo.Disable);
            Set(demo, "nextTutorialText", Label("NextText", play.transform, "", 0, -700));
            GameObject nonPlay = Hidden(UI("NonPlayDemoUIs", demoUis.transform, 0, 0, 1080, 1920));
            Set(demo, "nonPlayDemoUis", nonPlay);

            // The dialogs come after the demo, under the UI that shows once it is over.
            GameObject dialogs = Hidden(UI("TutorialDialog", nonPlay.transform, 0, 0, 800, 600, typeof(Image)));
            Set(training, "tutorialDialog", dialogs);
            // tutorialDialogs is sized from steps, so there are five dialogs, TutorialDialog1 to
            // TutorialDialog5, one per step text, all under the shared TutorialDialog parent.
            string[] steps = { "Shot", "Spin", "Cut", "Stop", "Serve" };
            training.tutorialDialogs = new GameObject[steps.Length];
            for (int i = 0; i < steps.Length; i++)
            {
                training.tutorialDialogs[i] = Hidden(UI("TutorialDialog" + (i + 1), dialogs.transform, 0, 0, 800, 600));
                Label("Text", training.tutorialDialogs[i].transform, steps[i], 0, 150);
                // OK hides the shared parent first and then calls TutorialDialogCheck. The lambda
                // captures only dialogs and training, not i, so it needs no copy.
                Button("OKButton", training.tutorialDialogs[i].transform, 0, -200, "OK", () => { dialogs.SetActive(false); training.TutorialDialogCheck(); });
            }

            // The coin notice carries TutorialCoinGet, whose activeChengeObje is the notice's own
            // object.
            GameObject coin = Hidden(UI("CoinGetNotice", canvas, 0, 300, 600, 150, typeof(Image), typeof(TutorialCoinGet)));
            Set(coin.GetComponent<TutorialCoinGet>(), "activeChengeObje", coin);
            Set(training, "coinGetNotice", coin);
            Set(training, "coinGetText", Label("Text", coin.transform, ""));
        }

        /// <summary>The stage's result: a result dialog with the score (or a drill's count and picture) on each panel.</summary>
        static StageResult StageResultDialog(Transform canvas, UnityEngine.Events.UnityAction next, params (string label, UnityEngine.Events.UnityAction action)[] buttons)
        {
            var result = ResultDialog<StageResult>("StageResult", canvas, next, buttons);
            // The loop runs twice. Side "" fills child 0 of the result and the plain fields; side
            // "los" fills child 1 and the los-prefixed fields. For example, the second pass sets
            // losScore, losTrainingScore, losScoreText and losTrainingImage.
            foreach (string side in new[] { "", "los" })
            {
                Transform panel = result.transform.GetChild(side == "" ? 0 : 1);
                string field = side == "" ? "score" : "losScore";
                // On each panel, Score and TrainingScore are both centred at y 100, so they
                // overlap.
                Set(result, field, UI("Score", panel, 0, 100, 600, 100));
                GameObject drill = UI("TrainingScore", panel, 0, 100, 600, 300);
                Set(result, side == "" ? "trainingScore" : "losTrainingScore", drill);
                Set(result, side == "" ? "scoreText" : "losScoreText", Label("ScoreText", drill.transform, "", 0, -100));
                Set(result, side == "" ? "trainingImage" : "losTrainingImage", UI("TrainingImage", drill.transform, 0, 50, 200, 200, typeof(Image)).GetComponent<Image>());
            }
            // One sprite per TrainingMenu value, named Training followed by the value's name, so
            // sprite i matches menu value i.
            var sprites = new Sprite[System.Enum.GetValues(typeof(TrainingGameController.TrainingMenu)).Length];
            for (int i = 0; i < sprites.Length; i++) sprites[i] = Sprite("Training" + (TrainingGameController.TrainingMenu)i);
            Set(result, "trainingSprites", sprites);
            return result;
        }

        /// <summary>The break drill's target: a panel and the fragments it breaks into.</summary>
        static BreakObje BreakTarget()
        {
            GameObject target = Engine.NewPrefab("BreakObje", typeof(BoxCollider), typeof(MeshRenderer), typeof(BreakObje));
            // The break target uses size 0.3, the same as the spin target.
            Breakable(target, 0.3f);
            var breakObje = target.GetComponent<BreakObje>();
            // There are three sizes and five positions, all at y 1. Three front positions sit at z
            // 0.8 with x -0.35, 0 and 0.35; two back positions sit at z 1.1 with x -0.2 and 0.2.
            Set(breakObje, "levelSize", new[] { 1.2f, 1f, 0.8f });
            Set(breakObje, "positions", new[] { new Vector3(-0.35f, 1f, 0.8f), new Vector3(0, 1f, 0.8f), new Vector3(0.35f, 1f, 0.8f), new Vector3(-0.2f, 1f, 1.1f), new Vector3(0.2f, 1f, 1.1f) });
            return breakObje;
        }

        /// <summary>The snipe drill's zone on the CPU's half; the ball or its bound mark in it scores.</summary>
        static SnipeingObje SnipeZone()
        {
            GameObject zone = Engine.NewPrefab("SnipeingObje", typeof(BoxCollider), typeof(MeshRenderer), typeof(SnipeingObje));
            var box = zone.GetComponent<BoxCollider>();
            // The zone is a 1 by 1 trigger box 0.05 thick, left disabled.
            box.size = new Vector3(1f, 0.05f, 1f);
            box.isTrigger = true;
            box.enabled = false;
            var snipe = zone.GetComponent<SnipeingObje>();
            // Both axes shrink by 0.1 per step: x 0.5, 0.4, 0.3 and z 0.45, 0.35, 0.25.
            Set(snipe, "levelSizex", new[] { 0.5f, 0.4f, 0.3f });
            Set(snipe, "levelSizez", new[] { 0.45f, 0.35f, 0.25f });
            return snipe;
        }

        /// <summary>The spin drill's target at the far end, behind the block that a straight shot meets.</summary>
        static SpinCheckObje SpinTarget()
        {
            GameObject root = Engine.NewPrefab("SpinCheckObje", typeof(SpinCheckObje));
            var spin = root.GetComponent<SpinCheckObje>();
            // The block is a 0.3 square, the same size as the breakable target made next.
            GameObject block = Obj("Block", root.transform, typeof(BoxCollider), typeof(MeshRenderer));
            block.GetComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.05f);
            Set(spin, "block", block);
            GameObject target = Obj("SpinBreakObje", root.transform, typeof(BoxCollider), typeof(MeshRenderer), typeof(SpinBreakObje));
            Breakable(target, 0.3f);
            Set(target.GetComponent<SpinBreakObje>(), "levelSize", new[] { 1.2f, 1f, 0.8f });
            Set(spin, "breakObje", target.GetComponent<SpinBreakObje>());
            Set(spin, "breakObjDistance", new[] { 0.3f, 0.4f, 0.5f });
            return spin;
        }

        /// <summary>A target's collider, off until the player's shot, its intact panel and four fragments, hidden until it breaks.</summary>
        static void Breakable(GameObject target, float size)
        {
            // The box is size by size and 0.05 deep, a trigger, and left disabled.
            var box = target.GetComponent<BoxCollider>();
            box.size = new Vector3(size, size, 0.05f);
            box.isTrigger = true;
            box.enabled = false;
            // The intact panel is a child with only a renderer.
            Obj("Panel", target.transform, typeof(MeshRenderer));
            for (int i = 0; i < 4; i++)
            {
                GameObject piece = Hidden(Obj("Fragment", target.transform, typeof(BoxCollider), typeof(MeshRenderer)));
                // Fragment i takes one quarter: x uses i%2 and y uses i/2, each minus 0.5 and then
                // times size/2. With size 0.3, i 0 goes to (-0.075, -0.075), i 1 to (0.075,
                // -0.075), i 2 to (-0.075, 0.075) and i 3 to (0.075, 0.075), so the four 0.15
                // squares tile the panel.
                piece.transform.localPosition = new Vector3((i % 2 - 0.5f) * size / 2, (i / 2 - 0.5f) * size / 2, 0);
                piece.GetComponent<BoxCollider>().size = new Vector3(size / 2, size / 2, 0.05f);
                piece.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
