using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>The layer of the plane that the player's touch moves the racket on.</summary>
        public const int TouchLayer = 8;

        /// <summary>
        /// A match: the tables (top at y 0.76, 1.525 by 2.74, the net across z 0; the plain one and
        /// the gimmicks), the ball, both rackets, the cameras, the score board, the judge, the result
        /// and other dialogs, and the debug panel.
        /// </summary>
        static void GameScene()
        {
            Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem));
            Obj("Stage", null, typeof(MeshRenderer));
            GameObject canvas = Canvas();
            var game = Obj("GameController", null, typeof(PlayGameController)).GetComponent<PlayGameController>();
            var points = Obj("PointManager", null, typeof(PointManager)).GetComponent<PointManager>();
            game.pointManager = points;
            Set(game, "stage", GameObject.Find("Stage").transform);
            CourtParts court = Court(game, "gameController");

            var player = PlayerRacket<RacketPlay>(court, "gameController", game);
            var enemy = EnemyRacket<EnemyRacket>(court, "gameController", game, player);
            Set(game, "ball", court.ball);
            Set(game, "player", player);
            Set(game, "enemy", enemy);

            GameUI(canvas.transform, game, points, court.ball, player, enemy);
        }

        /// <summary>What a match and a drill share: the touch plane, the cameras, the ball, its shadow and bound mark.</summary>
        struct CourtParts
        {
            public CameraMove camera;
            public BallMove ball;
            public BoundMark bound;
        }

        /// <summary>
        /// The touch plane, the camera at its anchor (CameraMove moves it from there and back), and
        /// the ball with its spinning model, its shadow and the mark where it bounced, for the
        /// controller given, which the ball knows by the field named.
        /// </summary>
        static CourtParts Court(GameControllerBase game, string controllerField)
        {
            GameObject plane = Obj("TouchPlane", null, typeof(BoxCollider));
            plane.layer = TouchLayer;
            plane.transform.position = new Vector3(0, 0.94f, -1f);
            plane.GetComponent<BoxCollider>().size = new Vector3(10f, 0.02f, 10f);
            plane.GetComponent<BoxCollider>().isTrigger = true;

            GameObject anchor = Obj("CameraPosHeight");
            anchor.transform.position = new Vector3(0, 1.55f, -3.1f);
            anchor.transform.rotation = Quaternion.Euler(20f, 0, 0);
            GameObject wide = Obj("CameraPosWide");
            wide.transform.position = new Vector3(0, 1.9f, -3.4f);
            wide.transform.rotation = Quaternion.Euler(25f, 0, 0);
            GameObject cam = Obj("Main Camera", anchor.transform, typeof(Camera), typeof(CameraMove));
            cam.tag = "MainCamera";
            var court = new CourtParts { camera = cam.GetComponent<CameraMove>() };
            court.camera.moveCurve = AnimationCurve.Linear(0, 0, 1, 1);
            court.camera.zMoveMath = 10f;
            Set(game, "mainCamera", court.camera);
            Set(game, "mainCameraPosHeight", anchor.transform);
            Set(game, "mainCameraPosWide", wide.transform);
            Set(game, "screenRotateCheck", true);

            GameObject ballObj = Obj("Ball", null, typeof(SphereCollider), typeof(Rigidbody), typeof(TrailRenderer), typeof(BallIntervalMove), typeof(BallMove));
            ballObj.tag = "Ball";
            ballObj.GetComponent<SphereCollider>().radius = 0.02f;
            ballObj.GetComponent<SphereCollider>().bounciness = 0.9f;
            ballObj.GetComponent<Rigidbody>().mass = 0.0027f;
            ballObj.GetComponent<Rigidbody>().useGravity = false;
            court.ball = ballObj.GetComponent<BallMove>();
            GameObject model = Obj("BallModel", ballObj.transform, typeof(Rigidbody), typeof(MeshRenderer));
            model.GetComponent<Rigidbody>().useGravity = false;
            Set(court.ball, "bollModel", model.GetComponent<Rigidbody>());
            Set(court.ball, "intervalMove", ballObj.GetComponent<BallIntervalMove>());
            Set(court.ball, controllerField, game);
            Set(court.ball, "normalTrail", new Gradient());
            Set(court.ball, "cutTrail", new Gradient());
            court.bound = Hidden(Obj("BoundMark", null, typeof(SpriteRenderer), typeof(BoundMark))).GetComponent<BoundMark>();
            Set(court.ball, "boundMark", court.bound);
            var shadow = Obj("BallShadow", null, typeof(SpriteRenderer), typeof(BallShadow)).GetComponent<BallShadow>();
            shadow.transform.position = new Vector3(0, 0.761f, 0);
            Set(shadow, "ball", court.ball);
            Set(court.camera, "ballMove", court.ball);
            return court;
        }

        /// <summary>A racket on one side (-1 the player's, +1 the CPU's): its hit box, the ball it plays, its AI powers and serve position.</summary>
        static T Racket<T>(string name, float side, BallMove ball, string controllerField, GameControllerBase game) where T : PlayerRacket
        {
            GameObject go = Obj(name, null, typeof(BoxCollider), typeof(EnemyAI), typeof(T));
            var racket = go.GetComponent<T>();
            racket.startRacketPosition = new Vector3(0, 0.95f, 1.7f * side);
            racket.defaultRacketPosition = new Vector3(0, 0.95f, 1.5f * side);
            go.transform.position = racket.startRacketPosition;
            go.GetComponent<BoxCollider>().isTrigger = true;
            go.GetComponent<BoxCollider>().size = new Vector3(0.4f, 0.5f, 0.3f);
            Set(racket, "RacketModel", Obj("RacketModel", go.transform));
            Set(racket, "colldeCenterObject", Obj("CollideCenter", go.transform));
            Set(racket, "collidePosition", new Vector3(0.4f, 0.5f, 0.3f));
            Set(racket, "ball", ball);
            Set(racket, controllerField, game);
            Set(racket, "aiServePower", new Vector3(0, -2.0f, -3.0f * side));
            Set(racket, "aiHitPower", new Vector3(0, 2.6f, -4.2f * side));
            Set(ball, side < 0 ? "playerServePosition" : "enemyServePosition", Obj("ServePosition", go.transform));
            Set(ball, side < 0 ? "player" : "enemy", racket);
            return racket;
        }

        /// <summary>The player's racket: it follows the touch on the touch plane; its swing's powers.</summary>
        static T PlayerRacket<T>(CourtParts court, string controllerField, GameControllerBase game) where T : PlayerRacket
        {
            var racket = Racket<T>("PlayerRacket", -1, court.ball, controllerField, game);
            Set(racket, "isPlayer", true);
            Set(racket, "mainCamea", court.camera);
            Set(racket, "boundMark", court.bound);
            Set(racket, "layerMask", (LayerMask)(1 << TouchLayer));
            Set(racket, "servePower", new Vector3(0, -2.5f, 2.8f));
            Set(racket, "hitPower", new Vector3(0, 2.2f, 3.5f));
            Set(racket, "normalHitPower", new Vector3(0, 5.5f, 4.2f));
            // Where a still racket's stop shot is sent: short over the net.
            Set(racket, "shortPosition", 1f);
            // The auto play's opponent table: the top player.
            racket.aiNumber = 99;
            return racket;
        }

        /// <summary>The CPU's racket on the far side; the player's racket tells it of each shot.</summary>
        static T EnemyRacket<T>(CourtParts court, string controllerField, GameControllerBase game, PlayerRacket player) where T : EnemyRacket
        {
            var racket = Racket<T>("EnemyRacket", 1, court.ball, controllerField, game);
            Set(racket, "player", player);
            Set(racket, "mainCamera", court.camera);
            Set(player, "enemy", racket);
            return racket;
        }

        /// <summary>The match's UI: status panels, score board, judge, result dialogs, pause, continue, shop, rate, ads, debug.</summary>
        static void GameUI(Transform canvas, PlayGameController game, PointManager points, BallMove ball, RacketPlay player, EnemyRacket enemy)
        {
            Set(game, "enemyStatusCheck", StatusPanel("EnemyStatus", canvas));
            Set(game, "cpuBattleStatusCheck", StatusPanel("CPUBattleStatus", canvas));
            Set(game, "stageContentsCheck", StageContents(canvas));

            // The score board: sets, points, and the server's marks.
            GameObject board = UI("ScoreBoard", canvas, 0, 850, 600, 150, typeof(ScoreBoard));
            Set(points, "playerSetCount", Label("PlayerSetCount", board.transform, "", -250, 0));
            Set(points, "playerScoreText", Label("PlayerScore", board.transform, "", -100, 0));
            Set(points, "enemyScoreText", Label("EnemyScore", board.transform, "", 100, 0));
            Set(points, "enemySetCount", Label("EnemySetCount", board.transform, "", 250, 0));
            var scoreBoard = board.GetComponent<ScoreBoard>();
            Set(scoreBoard, "playerServeLine", Hidden(UI("PlayerServe", board.transform, -100, -50, 100, 10, typeof(Image))));
            Set(scoreBoard, "enemyServeLine", Hidden(UI("EnemyServe", board.transform, 100, -50, 100, 10, typeof(Image))));
            Set(scoreBoard, "playerServeCounts", new[] { Hidden(UI("PlayerServe1", board.transform, -130, -70, 20, 20, typeof(Image))), Hidden(UI("PlayerServe2", board.transform, -70, -70, 20, 20, typeof(Image))) });
            Set(scoreBoard, "enemyServeCounts", new[] { Hidden(UI("EnemyServe1", board.transform, 70, -70, 20, 20, typeof(Image))), Hidden(UI("EnemyServe2", board.transform, 130, -70, 20, 20, typeof(Image))) });
            Set(game, "scoreBoard", scoreBoard);
            Set(game, "playerServeUI", Hidden(Label("PlayerServeUI", canvas, "Your serve", 0, 300).gameObject));
            Set(game, "enemyServeUI", Hidden(Label("EnemyServeUI", canvas, "Opponent's serve", 0, 300).gameObject));
            GameObject stageTutorial = Hidden(UI("StageTutorialDialog", canvas, 0, 0, 800, 600, typeof(Image)));
            Label("Text", stageTutorial.transform, "Win the stage's match to open the next.", 0, 150);
            Switch("CloseButton", stageTutorial.transform, 0, -200, "OK", stageTutorial, false);
            Set(game, "stageTutorialDialog", stageTutorial);

            var judge = Hidden(UI("Judge", canvas, 0, 200, 600, 200, typeof(Judge))).GetComponent<Judge>();
            foreach (string call in new[] { "outUI", "netUI", "twoBoundsUI", "letUI", "deuse" })
            {
                Set(judge, call, Hidden(Label(call.Replace("UI", ""), judge.transform, call.Replace("UI", "").ToUpper()).gameObject));
            }
            Set(ball, "judge", judge);
            Set(points, "judge", judge);
            Set(points, "gameController", game);
            Set(points, "setCount", 3);

            // The world tour's result also leads a challenge back to its list.
            var worldTour = ResultDialog<WorldTourResult>("WorldTourResult", canvas, game.NextLevelButton, ("Retry", game.SceneReset), ("Ranking", game.RankingButton), ("Challenge", game.ChallengeSelectButton), ("Title", game.TitleButton));
            Set(worldTour, "enemyAi", enemy.GetComponent<EnemyAI>());
            Set(points, "resultUIDialog", worldTour);
            Set(points, "stageResultUiDialog", StageResultDialog(canvas, game.NextLevelButton, ("Retry", game.SceneReset), ("StageSelect", game.StageSelectButton), ("Title", game.TitleButton)));
            Set(points, "levelSetResultUiDialog", CPUBattleResult(canvas, game));

            // The buttons of each mode: the world tour's (and a challenge's), the stage's, the CPU battle's.
            Button pause = Button("PauseButton", canvas, 450, 880, "||", game.PauseButton);
            Button stagePause = Button("StagePauseButton", canvas, 450, 880, "||", game.PauseButton);
            Button cpuPause = Button("CPUBattlePauseButton", canvas, 450, 880, "||", game.PauseButton);
            GameObject pauseDialog = Hidden(UI("PauseDialog", canvas, 0, 0, 800, 800, typeof(Image)));
            Button("ResumeButton", pauseDialog.transform, 0, 250, "Resume", game.PauseButton);
            Button("RetryButton", pauseDialog.transform, 0, 100, "Retry", game.SceneReset);
            Button ranking = Button("RankingButton", pauseDialog.transform, 0, -50, "Ranking", game.PauseRankingButton);
            Button levelSelect = Button("LevelSelectButton", pauseDialog.transform, 0, -50, "CPU Battle", game.PauseLevelSelectButton);
            Button stageSelect = Button("StageSelectButton", pauseDialog.transform, 0, -50, "Stages", game.PauseStageSelectButton);
            Button challenge = Button("ChallengeSelectButton", pauseDialog.transform, 0, -200, "Challenge", game.PauseChallengeSelectButton);
            Button("TitleButton", pauseDialog.transform, 0, -350, "Title", game.TitleButton);
            Set(game, "PauseDialog", pauseDialog);
            Set(game, "gameButtons", new[] { pause.gameObject, ranking.gameObject, challenge.gameObject });
            Set(game, "challengeButtons", new[] { stagePause.gameObject, stageSelect.gameObject });
            Set(game, "cpuBattleButtons", new[] { cpuPause.gameObject, levelSelect.gameObject });

            GameObject continueDialog = ContinueDialog(canvas, points.Continue, points.ContinueCancel, out _, out Text needCoin);
            Set(points, "needCoinText", needCoin);
            Set(points, "continueDialog", continueDialog);
            // No also hides the dialog, a second listener on its button: PointManager.ContinueCancel leaves it up.
            Wire(continueDialog.transform.GetChild(3).GetComponent<Button>().onClick, () => continueDialog.SetActive(false));
            Set(points, "coinShop", Closable("CoinShop", canvas));
            Set(game, "lifeShopDialog", Closable("LifeShopDialog", canvas));

            // The rate prompts: the first as on the title, the second after a win.
            Set(game, "rateDialog", RateDialog(canvas).transform.GetChild(0).gameObject);
            var second = Obj("SecondRateDialog", canvas, typeof(SecondRateDialog)).GetComponent<SecondRateDialog>();
            Set(second, "rateDialog", RatePrompt("SecondRate", second.transform, second.RateButton, second.LaterButton, second.NeverButton));
            Set(second, "storeUrl", "market://details");
            Set(game, "secondRateDialog", second);

            Set(game, "adInterstitialStage", Obj("AdInterstitialStage", null, typeof(AdInterstitial)).GetComponent<AdInterstitial>());
            Set(game, "adInterstitialWorldTour", Obj("AdInterstitialWorldTour", null, typeof(AdInterstitial)).GetComponent<AdInterstitial>());

            DebugPanel(canvas, game, points, ball, player, enemy);
        }

        /// <summary>The continue dialog: its text, the coins it costs, Continue and No.</summary>
        static GameObject ContinueDialog(Transform canvas, UnityEngine.Events.UnityAction onContinue, UnityEngine.Events.UnityAction cancel, out Text text, out Text needCoin)
        {
            GameObject dialog = Hidden(UI("ContinueDialog", canvas, 0, 0, 800, 600, typeof(Image)));
            text = Label("Text", dialog.transform, "", 0, 150);
            needCoin = Label("NeedCoin", dialog.transform, "", 0, 50);
            Button("ContinueButton", dialog.transform, -200, -200, "Continue", onContinue);
            Button("CancelButton", dialog.transform, 200, -200, "No", cancel);
            return dialog;
        }

        /// <summary>A dialog that its close button hides, as the shops are.</summary>
        static GameObject Closable(string name, Transform canvas)
        {
            GameObject dialog = Hidden(UI(name, canvas, 0, 0, 800, 600, typeof(Image)));
            Switch("CloseButton", dialog.transform, 0, -200, "Close", dialog, false);
            return dialog;
        }

        static EnemyStatusCheck StatusPanel(string name, Transform canvas)
        {
            var status = Hidden(UI(name, canvas, 0, 0, 800, 600, typeof(Image), typeof(EnemyStatusCheck))).GetComponent<EnemyStatusCheck>();
            Set(status, "title", Label("Title", status.transform, "World Tour", 0, 200));
            Set(status, "nameText", Label("Name", status.transform, "", 100, 100));
            Set(status, "rankTitle", Label("RankTitle", status.transform, "Rank", -150, 0));
            Set(status, "rankText", Label("Rank", status.transform, "", 100, 0));
            Set(status, "levelText", Label("Level", status.transform, "", 100, -100));
            return status;
        }

        /// <summary>The CPU battle's result, with the medals a win brings.</summary>
        static CPUBattleResult CPUBattleResult(Transform canvas, PlayGameController game)
        {
            var result = ResultDialog<CPUBattleResult>("CPUBattleResult", canvas, game.NextLevelButton, ("Retry", game.SceneReset), ("LevelSelect", game.LevelSelectButton), ("Title", game.TitleButton));
            Set(result, "playGameController", game);
            GameObject dialog = Hidden(UI("MedalGetDialog", result.transform, 0, 0, 800, 600, typeof(Image)));
            Label("Text", dialog.transform, "Clear!", 0, 200);
            GameObject medals = Hidden(UI("MedalDialogParent", dialog.transform, 0, 0, 600, 200, typeof(HorizontalLayoutGroup)));
            var images = new GameObject[3];
            for (int i = 0; i < images.Length; i++) images[i] = UI("Medal" + (i + 1), medals.transform, 0, 0, 150, 150, typeof(Image));
            Set(result, "medalGetDialog", dialog);
            Set(result, "medalDialogParent", medals);
            Set(result, "medalImages", images);
            GameObject touch = Hidden(UI("TouchArea", dialog.transform, 0, 0, 800, 600, typeof(Image), typeof(Button)));
            touch.GetComponent<Button>().onClick.AddListener(() => dialog.SetActive(false));
            Set(result, "touchArea", touch);
            return result;
        }

        /// <summary>A result dialog: the win and lose panels, three set rows each, the opponent's label, Next on a win and the mode's other buttons.</summary>
        static T ResultDialog<T>(string name, Transform canvas, UnityEngine.Events.UnityAction next, params (string label, UnityEngine.Events.UnityAction action)[] buttons) where T : Result
        {
            var result = Hidden(UI(name, canvas, 0, 0, 900, 1200, typeof(T))).GetComponent<T>();
            foreach (string side in new[] { "win", "los" })
            {
                GameObject panel = Hidden(UI(side == "win" ? "WinUI" : "LoseUI", result.transform, 0, 0, 900, 1200, typeof(Image)));
                Label("Title", panel.transform, side == "win" ? "WIN" : "LOSE", 0, 500);
                Set(result, side + "Enemylabel", Label("Enemy", panel.transform, "", 0, 400));
                var backPlayer = new Image[3];
                var backEnemy = new Image[3];
                var scorePlayer = new Text[3];
                var scoreEnemy = new Text[3];
                var covers = new GameObject[2];
                for (int i = 0; i < 3; i++)
                {
                    GameObject row = UI("Set" + (i + 1), panel.transform, 0, 250 - 100 * i, 600, 80);
                    backPlayer[i] = UI("PlayerWon", row.transform, -150, 0, 100, 80, typeof(Image)).GetComponent<Image>();
                    scorePlayer[i] = Label("PlayerScore", row.transform, "", -150, 0);
                    backEnemy[i] = UI("EnemyWon", row.transform, 150, 0, 100, 80, typeof(Image)).GetComponent<Image>();
                    scoreEnemy[i] = Label("EnemyScore", row.transform, "", 150, 0);
                }
                for (int i = 0; i < 2; i++)
                {
                    covers[i] = Hidden(UI("Cover" + (3 - i), panel.transform, 0, 50 - 100 * i, 600, 80, typeof(Image)));
                }
                Set(result, side + "ScoreBackList_Player", backPlayer);
                Set(result, side + "ScoreBackList_Enemy", backEnemy);
                Set(result, side + "ScoreList_Player", scorePlayer);
                Set(result, side + "ScoreList_Enemy", scoreEnemy);
                Set(result, side + "Scors", covers);
                Set(result, side == "win" ? "winUI" : "loseUI", panel);
                if (side == "win")
                {
                    Set(result, "winNextLevelButton", Button("NextLevelButton", panel.transform, 0, -150, "Next", next).gameObject);
                }
                for (int i = 0; i < buttons.Length; i++)
                {
                    Button(buttons[i].label + "Button", panel.transform, 0, -270 - 120 * i, buttons[i].label, buttons[i].action);
                }
            }
            return result;
        }

        /// <summary>The debug panel, shown while debug is on.</summary>
        static void DebugPanel(Transform canvas, PlayGameController game, PointManager points, BallMove ball, RacketPlay player, EnemyRacket enemy)
        {
            GameObject buttons = Hidden(UI("DebugButtons", canvas, -400, 0, 200, 600));
            Set(game, "activeChengeParent", buttons);
            Button("DebugUIButton", buttons.transform, 0, 250, "Debug", game.DebugUIActiveChenge);
            Button("SubCameraButton", buttons.transform, 0, 150, "SubCam", game.SubCameraActiveChenge);

            GameObject panel = UI("DebugUI", canvas, 0, -400, 1000, 800, typeof(Image));
            Set(game, "debugUIParent", panel);
            Button("WinButton", panel.transform, -350, 350, "Win", points.Win);
            Button("LoseButton", panel.transform, -350, 250, "Lose", points.Lose);
            InputField setCount = UI("SetCountInput", panel.transform, -350, 150, 200, 80, typeof(InputField)).GetComponent<InputField>();
            setCount.onEndEdit.AddListener(v => points.SetCountChenge());
            Set(points, "setCountInputField", setCount);

            Toggle curve = Toggle("CurveToggle", panel.transform, -100, 350, game.CurveChenge);
            Set(game, "curveToggle", curve);
            Set(player, "isCurveToggle", curve);
            Set(enemy, "isCurveToggle", curve);
            Set(game, "lobToggle", Toggle("LobToggle", panel.transform, -100, 250, game.LobOrDrop));
            Set(game, "cameraAngleToggle", Toggle("CameraAngleToggle", panel.transform, -100, 150, game.CameraAngleMove));
            Set(game, "cameraPosToggle", Toggle("CameraPosToggle", panel.transform, -100, 50, game.CameraPosMove));
            Button("SubCameraChengeButton", panel.transform, -100, -50, "Cam", game.SubCameraChenge);
            Set(player, "playerAIToggle", Toggle("PlayerAIToggle", panel.transform, 150, 350, player.PlayerAIChenge));

            Dropdown ai = UI("AINumberDropdown", panel.transform, 150, 250, 300, 80, typeof(Dropdown)).GetComponent<Dropdown>();
            ai.captionText = Label("Caption", ai.transform, "");
            ai.onValueChanged.AddListener(v => player.AIChenge(ai));
            Set(player, "aiNumberDropdown", ai);
            Set(player, "aiStyleText", Label("AIStyle", panel.transform, "", 150, 170));

            string[] inputs = { "maxStaminaInputField", "staminaInputField", "powerInputField", "spinInputField" };
            UnityEngine.Events.UnityAction[] changes = { player.MaxStaminaChenge, player.StaminaChenge, player.PowerRankChenge, player.SpinRankChenge };
            for (int i = 0; i < inputs.Length; i++)
            {
                InputField field = UI(inputs[i].Replace("InputField", "Input"), panel.transform, 400, 350 - 100 * i, 200, 80, typeof(InputField)).GetComponent<InputField>();
                UnityEngine.Events.UnityAction change = changes[i];
                field.onEndEdit.AddListener(v => change());
                Set(player, inputs[i], field);
            }
            Set(player, "staminaDownToggle", Toggle("StaminaDownToggle", panel.transform, 400, -50, player.StaminaDownChenge));

            GameObject subCameras = Hidden(Obj("SubCameras"));
            Set(game, "subCameraParent", subCameras);
            GameObject top = Obj("SubCamera1", subCameras.transform, typeof(Camera));
            top.transform.position = new Vector3(0, 4f, 0);
            top.transform.rotation = Quaternion.Euler(90f, 0, 0);
            GameObject side = Obj("SubCamera2", subCameras.transform, typeof(Camera));
            side.transform.position = new Vector3(3f, 1.2f, 0);
            side.transform.rotation = Quaternion.Euler(0, -90f, 0);
            Set(game, "subcamera1", top);
            Set(game, "subcamera2", side);
            Set(ball, "speedText", Label("Speed", panel.transform, "", 400, -150));

            // The table: the gimmick picked here, in a challenge.
            Dropdown gimmicks = UI("GimmickDropdown", panel.transform, -350, 50, 200, 80, typeof(Dropdown)).GetComponent<Dropdown>();
            gimmicks.captionText = Label("Caption", gimmicks.transform, "");
            gimmicks.options.Add(new Dropdown.OptionData("Normal"));
            foreach (string gimmick in System.Enum.GetNames(typeof(ChallengeSelectManager.GimmickType))) gimmicks.options.Add(new Dropdown.OptionData(gimmick));
            GimickManager manager = Gimmicks(game, ball, enemy, gimmicks);
            gimmicks.onValueChanged.AddListener(v => manager.GimmickChenge(gimmicks));
            Set(game, "gimmickManager", manager);

            // The ball's size and the gravity.
            var rigidBody = UI("RigidBodyChenge", panel.transform, -350, -150, 200, 200, typeof(RigidBodyChenge)).GetComponent<RigidBodyChenge>();
            Set(rigidBody, "chenge", true);
            Set(rigidBody, "ballSizeChenge", true);
            Set(rigidBody, "gravityScaleChenge", true);
            Set(rigidBody, "ball", ball);
            Button("BallSizeButton", rigidBody.transform, 0, 50, "Ball", rigidBody.BallSizeChenge);
            Button("GravityButton", rigidBody.transform, 0, -50, "Gravity", rigidBody.GravityChenge);
        }

        /// <summary>A toggle wired to what its change calls, as a toggle's On Click would.</summary>
        static Toggle Toggle(string name, Transform parent, float x, float y, UnityEngine.Events.UnityAction onClick)
        {
            Toggle t = UI(name, parent, x, y, 200, 80, typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            Label("Label", t.transform, name.Replace("Toggle", ""));
            Button b = t.gameObject.AddComponent<Button>();
            b.onClick.AddListener(onClick);
            return t;
        }
    }
}
