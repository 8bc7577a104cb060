/*
 * Plays the training drills and the tutorial through a Play session. Drill walks from the title to
 * a chosen drill page and level. Return, Cut, Stop and Serve turn the ball's live position into
 * touch, move and release commands at screen points computed by At. Ball, Game and Check look up
 * the scene's objects again on each use, so they follow scene changes and restarts. Tests then
 * read TrainingCheck's counts, the UI texts and the InsertGameTraining, InsertDiamondUse and Send
 * records, and most waits are bounded by Play.Until.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The drills, chosen on TrainingSelect and played in Training, and the tutorial.</summary>
    public class TrainingTests
    {
        /// <summary>
        /// Each access finds the object anew, so a reference taken before a scene load or restart
        /// is never reused.
        /// </summary>
        static BallMove Ball { get { return Object.FindObjectOfType<BallMove>(); } }
        static TrainingGameController Game { get { return Object.FindObjectOfType<TrainingGameController>(); } }
        static TrainingCheck Check { get { return Object.FindObjectOfType<TrainingCheck>(); } }
        static string TextOf(string name) { return MatchTests.TextOf(name); }

        /// <summary>The screen point of a spot on the touch plane.</summary>
        static string At(float x, float z)
        {
            // The touch plane lies at height 0.95. The screen point is rounded to whole pixels for
            // the command text.
            Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, 0.95f, z));
            return p.x.ToString("0") + " " + p.y.ToString("0");
        }

        /// <summary>Debug on, the title's Training, the drill's page and level, then Start.</summary>
        static Play Drill(int page, int level = 0, Play play = null)
        {
            // An existing Play can be passed in, so a drill can start from a session already in
            // progress.
            play = play ?? new Play();
            // The scrollbar value is page / 3, so pages 0 to 3 map to 0, 1/3, 2/3 and 1. The
            // invariant culture keeps the decimal point a dot whatever the session's language.
            play.Run("seed 7", "call TitleManager.TutorialSkip", "call TitleManager.DebugChenge", "call TitleManager.TrainingButton", "wait 1.2",
                "set PageController.scrollbar " + (page / 3f).ToString(CultureInfo.InvariantCulture), "call TrainingSelectManager.LevelCheckButton");
            // Level 0 keeps the default easy toggle. Levels 1 and 2 index the array to switch on
            // normal or hard.
            if (level > 0) play.Run("set TrainingSelectManager." + new[] { "easy", "normal", "hard" }[level] + "Toggle true");
            play.Run("call TrainingSelectManager.LevelSelectButton", "wait 1.2");
            return play;
        }

        /// <summary>
        /// Waits for the CPU's ball to come to the player, then swings through it along its line, a
        /// step a frame (0.3 smashes, 0.12 does not), and drags sideways after the hit for a curve.
        /// </summary>
        internal static void Return(Play play, float step, float sideways = 0)
        {
            // A faster swing starts further from the table, at z -1.15 instead of -1, to meet the
            // ball in time.
            float meet = step > 0.2f ? -1.15f : -1f;
            // The wait continues only while the ball is live, hittable, past the meeting depth and
            // coming toward the player. The 10 is the time limit for Play.Until.
            Assert.True(Play.Until(() => !Ball.rallyEnd && !Ball.noHit && Ball.transform.position.z < meet && Ball.GetComponent<Rigidbody>().velocity.z < 0, 10));
            float x = Ball.transform.position.x;
            play.Run("touch " + At(x, -2.3f));
            // The swing starts at z -2.3 and moves one step per command, for up to 11 moves. With
            // 0.3 it can reach z 1.0, and with 0.12 it reaches -0.98. It stops as soon as the game
            // registers the shot.
            for (int i = 1; i < 12 && !Game.PlayerShot; i++) play.Run("move " + At(x, -2.3f + step * i));
            Assert.True(Game.PlayerShot);
            // The sideways drag runs along z -1.4 in four moves. With 0.1 it ends 0.4 to the side
            // of the ball's line.
            for (int i = 1; i <= 4 && sideways != 0; i++) play.Run("move " + At(x + sideways * i, -1.4f));
            play.Run("release");
        }

        /// <summary>Puts a target just ahead of the ball in flight.</summary>
        internal static void InThePath(Component target)
        {
            // The wait is for the player's return, when the ball starts moving away along positive
            // z.
            Assert.True(Play.Until(() => Ball.GetComponent<Rigidbody>().velocity.z > 0, 1));
            // The target goes where the ball will be 0.05 s later. At a speed of 6 along z, that
            // is 0.3 ahead.
            target.transform.position = Ball.transform.position + Ball.GetComponent<Rigidbody>().velocity * 0.05f;
        }

        [Fact]
        public void TheSelectScreenPagesTheDrillsAndCostsTheirLevel()
        {
            var play = new Play();
            play.Run("call TitleManager.TutorialSkip", "call TitleManager.TrainingButton", "wait 1.2");
            // The first visit to the select screen opens the training tutorial. The last check of
            // the test shows that it does not open again.
            Assert.True(Play.Shown("TrainingTutorialDialog"));
            string[] names = { "Target Break", "Edge Snipe", "Spin", "Rally" };
            var pager = Object.FindObjectOfType<PageController>();
            for (int page = 0; page < 4; page++)
            {
                play.Run("set PageController.scrollbar " + (page / 3f).ToString(CultureInfo.InvariantCulture), "wait 0.1");
                Assert.Equal(page, pager.GetPage);
                TrainingSelectNode node = Object.FindObjectsOfType<TrainingSelectNode>()[page];
                Assert.Equal(names[page], node.GetComponentInChildren<Text>().text);
                // The node's second CanvasGroup is fully opaque on its own page.
                Assert.Equal(1f, node.GetComponentsInChildren<CanvasGroup>()[1].alpha, 2);
                Assert.Equal(page, Object.FindObjectOfType<TrainingSelectManager>().selectNumber);
            }
            // The tap opens the level dialog for the page now selected, which is the last page,
            // Rally.
            play.Run("tap 540 460");
            Assert.True(Play.Shown("LevelDialog"));
            // Easy costs 10. With the points on hand, NotPointEnough is shown.
            Assert.Equal(("10", true), (TextOf("UsePoint"), Play.Shown("NotPointEnough")));
            // Choosing hard clears easy, so the toggles act as a group. Hard costs 50 and normal
            // costs 20.
            play.Run(BattleTests.Tap(GameObject.Find("hardToggle").GetComponent<Toggle>()));
            Assert.False(GameObject.Find("easyToggle").GetComponent<Toggle>().isOn);
            Assert.Equal("50", TextOf("UsePoint"));
            play.Run(BattleTests.Tap(GameObject.Find("normalToggle").GetComponent<Toggle>()));
            Assert.Equal("20", TextOf("UsePoint"));
            // Start needs the points and takes them.
            play.Run("call TrainingSelectManager.LevelSelectButton", "wait 1.2");
            // Start with too few points stays on TrainingSelect and opens CoinNotEnoughDialog.
            Assert.Equal(("TrainingSelect", true), (SceneManager.GetActiveScene().name, Play.Shown("CoinNotEnoughDialog")));
            // 25 points cover normal's 20, so 5 are left after the start below, and the play count
            // becomes 1.
            SaveData.PointCount = 25;
            play.Run("wait 0.1");
            Assert.False(Play.Shown("NotPointEnough"));
            play.Run("call TrainingSelectManager.LevelSelectButton", "wait 1.2");
            Assert.Equal(("Training", TrainingGameController.TrainingMenu.Rally, 1, 5), (SceneManager.GetActiveScene().name, Game.menu, SaveData.TrainingPlayCount, SaveData.PointCount));
            Assert.Equal(11, TrainingGameController.sendTrainingID);
            play.Run("call TrainingGameController.TitleButton", "wait 1.2", "call TitleManager.TrainingButton", "wait 1.2");
            Assert.False(Play.Shown("TrainingTutorialDialog"));
        }

        [Fact]
        public void EachDrillCountsDownServesShowsItsTargetAndCountsAShotThatMeetsItsRule()
        {
            // Break: a smash through the target breaks it, and a new one comes.
            var play = Drill(0);
            // Before the countdown ends, the score reads 0/10 and the count overlay is up.
            Assert.Equal(("0/10", true), (TextOf("ClearCheck"), Play.Shown("StartCount")));
            // 4.5 s lets the countdown finish and the CPU's serve begin.
            play.Run("wait 4.5");
            Assert.False(Play.Shown("StartCount"));
            // A time below 30 shows that the clock is already running once play starts.
            Assert.True(float.Parse(TextOf("Time"), CultureInfo.InvariantCulture) < 30f);
            Return(play, 0.3f);
            BreakObje target = Object.FindObjectOfType<BreakObje>();
            InThePath(target);
            Assert.True(Play.Until(() => Check.scoreCount == 1, 1));
            Assert.Equal("1/10", TextOf("ClearCheck"));
            // The broken target is replaced by a new BreakObje instance.
            Assert.True(Play.Until(() => Object.FindObjectsOfType<BreakObje>().Any(b => b != target), 1));

            // Snipe: the ball landing in the zone.
            play = Drill(1);
            play.Run("wait 4.5");
            Return(play, 0.12f);
            SnipeingObje zone = Object.FindObjectOfType<SnipeingObje>();
            // The zone is moved under the ball on every check, so the landing falls in it. The
            // null check covers the zone being removed once it scores.
            Assert.True(Play.Until(() =>
            {
                if (zone != null) zone.transform.position = new Vector3(Ball.transform.position.x, 0.78f, Ball.transform.position.z);
                return Check.scoreCount == 1;
            }, 2));
            Assert.True(Play.Until(() => Object.FindObjectsOfType<SnipeingObje>().Any(z => z != zone), 1));

            // Spin: the serve goes to the drill's aim; the ball meets the target behind its block.
            play = Drill(2);
            play.Run("wait 4.5");
            var enemy = Object.FindObjectOfType<EnemyRacketTraining>();
            // The CPU's serve is followed until it passes the depth of the first aim point. Its x
            // must then be within 0.1 of the aim that TrainingCheck chose.
            Assert.True(Play.Until(() => Ball.transform.position.z < enemy.spinAimPositions[0].position.z, 6));
            Assert.InRange(Ball.transform.position.x - enemy.spinAimPositions[Check.aimNumber].position.x, -0.1f, 0.1f);
            SpinCheckObje spin = Object.FindObjectOfType<SpinCheckObje>();
            // The first child lies nearer the player than the second along z.
            Assert.True(spin.transform.GetChild(0).position.z < spin.transform.GetChild(1).position.z);
            Return(play, 0.12f);
            // InThePath is given the SpinBreakObje inside the spin object, so the ball is steered
            // onto the breakable part.
            InThePath(spin.GetComponentInChildren<SpinBreakObje>());
            Assert.True(Play.Until(() => Check.scoreCount == 1, 1));
            Assert.True(Play.Until(() => Object.FindObjectsOfType<SpinCheckObje>().Any(s => s != spin), 1));

            // Rally: no target; the returns in a row are counted.
            play = Drill(3);
            Assert.Null(Object.FindObjectOfType<BreakObje>());
            play.Run("wait 4.5");
            // Rally's clock still reads above 20 after the countdown.
            Assert.True(float.Parse(TextOf("Time"), CultureInfo.InvariantCulture) > 20f);
            Return(play, 0.12f);
            // Each return in Rally counts once Return finishes, without a target to hit.
            Assert.Equal("1/10", TextOf("ClearCheck"));
            Return(play, 0.12f);
            Assert.Equal("2/10", TextOf("ClearCheck"));

            // Smash and Ring, which no page offers, still start with their hint.
            TrainingSelectManager.menu = TrainingGameController.TrainingMenu.Smash;
            play.Run("scene Training", "wait 0.1");
            Assert.Equal("Hit hard to break the targets.", TextOf("Hint"));
        }

        [Fact]
        public void ADrillEndsInItsResultWhichIsSentOnce()
        {
            // The target reached: the win panel with the count.
            var play = Drill(0);
            play.Run("wait 4.5");
            // Starting at 9, one more break reaches the 10 needed to win.
            Check.scoreCount = 9;
            Return(play, 0.3f);
            InThePath(Object.FindObjectOfType<BreakObje>());
            Assert.True(Play.Until(() => Play.Shown("WinUI"), 5));
            Assert.Equal("10/10", TextOf("ScoreText"));
            // Exactly one InsertGameTraining record carries drill 1, score 10 and result 0 for the
            // win. The last record is a Send.
            var sent = JALNEDOR.Server.Records().Where(r => r["call"].GetString() == "InsertGameTraining").ToList();
            Assert.Single(sent);
            Assert.Equal((1, 10, 0, (int)RacketData.powerRank), (sent[0]["trainingId"].GetInt32(), sent[0]["score"].GetInt32(), sent[0]["result"].GetInt32(), sent[0]["power"].GetInt32()));
            Assert.Equal("Send", JALNEDOR.Server.Records().Last()["call"].GetString());

            // Time up short of it: the continue dialog, and nothing sent until it is answered.
            play = Drill(1);
            // 35 s is past the drill's time, which ends short of the target.
            play.Run("wait 35");
            Assert.True(Play.Shown("ContinueDialog"));
            // The game is frozen with timeScale 0 while the continue dialog waits for an answer.
            Assert.Equal(0f, Time.timeScale);
            Assert.DoesNotContain(JALNEDOR.Server.Records(), r => r["call"].GetString() == "InsertGameTraining");
            play.Run("call TrainingGameController.ContinueCancel", "wait 1");
            Assert.True(Play.Shown("LoseUI"));
            // Cancelling leads to the loss, and only then is a single record sent, with result 1.
            Assert.Single(JALNEDOR.Server.Records(), r => r["call"].GetString() == "InsertGameTraining" && r["result"].GetInt32() == 1);
        }

        [Fact]
        public void ContinueBuysTheDrillAgainNearItsTargetAndTheButtonsTakeLivesAndPoints()
        {
            var play = Drill(0);
            // Exactly the continue cost in coins, so paying leaves 0.
            SaveData.CoinCount = ServerSave.ContinueCost;
            play.Run("wait 35", "call TrainingGameController.Continue", "wait 1.2");
            Assert.Equal(0, SaveData.CoinCount);
            Assert.Contains(JALNEDOR.Server.Records(), r => r["call"].GetString() == "InsertDiamondUse");
            // The continue resumes one short of the target, at 9/10.
            Assert.Equal("9/10", TextOf("ClearCheck"));
            // Too few coins: the coin shop; then No: the loss.
            play.Run("wait 35", "call TrainingGameController.Continue");
            Assert.True(Play.Shown("CoinShop"));
            play.Run("call TrainingGameController.ContinueCancel", "wait 1");
            Assert.True(Play.Shown("LoseUI"));

            // Retraining takes a life and the drill's points; with no life, the life shop.
            SaveData.PointCount = 10;
            play.Run("call TrainingGameController.Retraining", "wait 1.2");
            // Retraining takes one life and all 10 points, and raises the play count from 1 to 2.
            Assert.Equal((ServerSave.LifeMax - 1, 0, 2), (SaveData.LifeCount, SaveData.PointCount, SaveData.TrainingPlayCount));
            SaveData.LifeCount = 0;
            play.Run("call TrainingGameController.TrainingResetButton");
            Assert.True(Play.Shown("LifeShopDialog"));

            // Pause holds the time; Title leaves.
            play.Run("wait 5", "call TrainingGameController.PauseButton");
            // The paused time is read, and two more seconds must leave it unchanged. The second
            // PauseButton call resumes.
            string time = TextOf("Time");
            play.Run("wait 2");
            Assert.Equal(time, TextOf("Time"));
            play.Run("call TrainingGameController.PauseButton", "call TrainingGameController.TitleButton", "wait 1.2");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void EachDrillScoresOnlyWhatItsRuleAsks()
        {
            // Break: a shot that is not a smash bounces off the target.
            var play = Drill(0);
            play.Run("wait 4.5");
            // A 0.12 step is too slow for a smash. The ball rebounds toward the player and no
            // score is counted.
            Return(play, 0.12f);
            BreakObje target = Object.FindObjectOfType<BreakObje>();
            InThePath(target);
            Assert.True(Play.Until(() => Ball.GetComponent<Rigidbody>().velocity.z < 0, 1));
            Assert.Equal(0, Check.scoreCount);

            // Snipe: the CPU's serve landing in the zone does not count.
            play = Drill(1);
            play.Run("wait 4.5");
            SnipeingObje zone = Object.FindObjectOfType<SnipeingObje>();
            // The zone follows the CPU's serve until the ball is past z -1.0 on the player's side.
            // Until's result is not checked because it only bounds the wait.
            Play.Until(() =>
            {
                zone.transform.position = new Vector3(Ball.transform.position.x, 0.78f, Ball.transform.position.z);
                return !Ball.noHit && Ball.transform.position.z < -1.0f;
            }, 10);
            Assert.Equal(0, Check.scoreCount);

            // Rally: the best run of returns stands after a miss (the racket held out of the ball's way).
            play = Drill(3);
            play.Run("wait 4.5");
            Return(play, 0.12f);
            Return(play, 0.12f);
            // The touch at x 1.2 keeps the racket clear of the ball, so the rally ends with a
            // miss.
            play.Run("touch " + At(1.2f, -1.7f));
            Assert.True(Play.Until(() => Ball.rallyEnd, 5));
            play.Run("release");
            // The run of returns resets to 0, but the score keeps the best run of 2.
            Assert.True(Play.Until(() => Check.rallyCount == 0, 2));
            Assert.Equal((2, "2/10"), (Check.scoreCount, TextOf("ClearCheck")));
        }

        /// <summary>Ends a tutorial step's demo with a tap and closes its dialog, so that the CPU serves.</summary>
        static void PastTheDemoAndDialog(Play play, int step)
        {
            // Step 5 has no demo. Only when the tap area is shown is the demo ended with a tap.
            if (Play.Shown("DemoTapArea")) play.Run("wait 0.5", "tap 540 960", "wait 0.5");
            Assert.True(Play.Shown("TutorialDialog" + step));
            // Tapping the step's dialog button closes it, after which the CPU serves.
            play.Run(BattleTests.Tap(GameObject.Find("TutorialDialog" + step).GetComponentInChildren<Button>()));
        }

        /// <summary>
        /// The search includes inactive children, so the button is found even while it is hidden.
        /// </summary>
        static Image NextButton { get { return GameObject.Find("TutorialUI").GetComponentsInChildren<Image>(true).First(i => i.name == "NextTutorialButton"); } }

        [Fact]
        public void TheTutorialTeachesItsFiveStepsAndGivesCoinsOnTheFirstPlay()
        {
            var play = new Play();
            // Tap 340 760 accepts the tutorial offered to a new player on the title. The seed
            // makes the CPU's play repeat.
            play.Run("seed 7", "tap 340 760", "wait 1.2");
            Assert.Equal(TrainingGameController.TrainingMenu.Tutorial, Game.menu);
            var demo = Object.FindObjectOfType<DemoPlayerRacket>().GetComponent<Animator>();
            string[] states = { "DemoRacket_1", "DemoRacket_2", "DemoRacket_5", "DemoRacket_3" };
            // Send records are counted first, so each finished step can be checked for adding
            // exactly one.
            int sends = JALNEDOR.Server.Records().Count(r => r["call"].GetString() == "Send");
            for (int step = 0; step < 5; step++)
            {
                Assert.Equal(step + 1, SaveData.TutorialPlayNumber);
                // Only the first four steps have a demo. Their text keys and animator states
                // follow the order of the two arrays.
                if (step < 4)
                {
                    // The demo: the blur, its text and the demo racket's motion.
                    Assert.True(Camera.main.GetComponent<Blur>().enabled);
                    Assert.Equal(Localization.GetText(new[] { "140", "141", "159", "142" }[step]), Object.FindObjectOfType<DemoPlayText>().GetComponentInChildren<Text>().text);
                    Assert.Equal(Animator.StringToHash(states[step]), demo.GetCurrentAnimatorStateInfo(0).fullPathHash);
                }
                PastTheDemoAndDialog(play, step + 1);
                // Three shots of the step's kind are counted, each with "+1"; one that misses the table is not.
                int counted = 0;
                // Up to six tries are given to reach three counted shots. A shot with no AddCheck
                // within 3 s is not counted.
                for (int shot = 0; shot < 6 && counted < 3; shot++)
                {
                    switch (step)
                    {
                        case 0: Return(play, 0.12f); break;
                        case 1: Return(play, 0.12f, 0.1f); break;
                        case 2: Cut(play); break;
                        case 3: Stop(play); break;
                        default: Serve(play); break;
                    }
                    if (Play.Until(() => Play.Shown("AddCheck"), 3)) counted++;
                    // The next shot waits until the game has cleared the last one.
                    Assert.True(Play.Until(() => !Game.PlayerShot, 5));
                }
                Assert.Equal(3, counted);
                play.Run("wait 0.1");
                // A blue component different from white shows that the next button is lit once
                // three shots are counted.
                Assert.NotEqual(Color.white.b, NextButton.color.b);
                play.Run(BattleTests.Tap(NextButton), "wait 0.1");
                if (step < 4)
                {
                    // After steps 1 to 4, the coins read 5, 10, 15 and then 45. Each of these
                    // steps adds one Send.
                    int coins = step < 3 ? 5 * (step + 1) : 45;
                    Assert.Equal(coins, SaveData.CoinCount);
                    Assert.True(Play.Shown("CoinGetNotice"));
                    Assert.Equal(sends + step + 1, JALNEDOR.Server.Records().Count(r => r["call"].GetString() == "Send"));
                }
            }
            play.Run("wait 1.2");
            // Once the fifth step is done, the game returns to the title and TutorialPlay is set
            // to 1.
            Assert.Equal(("Title", 1), (SceneManager.GetActiveScene().name, SaveData.TutorialPlay));
            Assert.True(Play.Shown("WorldTourMoveDialog"));
            // After a restart the world tour offer is gone, so it is shown only once.
            play.Restart();
            Assert.False(Play.Shown("WorldTourMoveDialog"));
        }

        /// <summary>The cut: the racket drawn back and aside as the ball meets it.</summary>
        static void Cut(Play play)
        {
            Assert.True(Play.Until(() => !Ball.rallyEnd && !Ball.noHit && Ball.transform.position.z < -0.9f && Ball.GetComponent<Rigidbody>().velocity.z < 0, 10));
            float x = Ball.transform.position.x;
            play.Run("touch " + At(x, -1.2f));
            // From z -1.2, each move goes 0.03 toward +x and 0.03 back toward the player, which
            // makes the cut motion.
            for (int i = 1; i < 12 && !Game.PlayerShot; i++) play.Run("move " + At(x + 0.03f * i, -1.2f - 0.03f * i));
            play.Run("release");
            Assert.True(Game.PlayerShot);
        }

        /// <summary>The stop: the racket held still near the net as the CPU's ball comes.</summary>
        static void Stop(Play play)
        {
            Assert.True(Play.Until(() => !Ball.rallyEnd && !Ball.noHit && Ball.transform.position.z < -0.3f && Ball.GetComponent<Rigidbody>().velocity.z < 0, 10));
            Vector3 p = Ball.transform.position, v = Ball.GetComponent<Rigidbody>().velocity;
            // The racket depth is at least 0.3 behind the ball and no nearer the net than -1.
            float z = Mathf.Min(p.z - 0.3f, -1f);
            // The ball's x at that depth is found by straight-line extrapolation. With p = (0, _,
            // -0.5) and v = (1, _, -5): z = -1, and x = 0 + 1 × (-0.5) / -5 = 0.1.
            play.Run("touch " + At(p.x + v.x * (z - p.z) / v.z, z));
            Assert.True(Play.Until(() => Game.PlayerShot, 3));
            play.Run("release");
        }

        /// <summary>The serve: a swing through the ball that the player bounces in hand.</summary>
        static void Serve(Play play)
        {
            // The wait is for the serve to be ready: no pause between serves, no toss under way
            // and no ball in play.
            Assert.True(Play.Until(() => !Game.serveInterval && !Ball.serveThrow && !Ball.play, 10));
            // A moment, so that the swing's touch is not taken with an earlier tap for a double tap.
            play.Run("wait 0.6");
            float x = Ball.transform.position.x;
            play.Run("touch " + At(x, -1.9f));
            // The swing moves forward in 0.1 steps from z -1.8 to about -1.1, stopping once the
            // shot registers.
            for (float z = -1.8f; z <= -1.05f && !Game.PlayerShot; z += 0.1f) play.Run("move " + At(x, z));
            play.Run("release");
            Assert.True(Game.PlayerShot);
        }

        [Fact]
        public void OneStepFromTheSettingsIsPlayedAloneAndTheEndButtonLeaves()
        {
            var play = new Play();
            play.Run("call TitleManager.TutorialSkip");
            play.Restart();
            int coins = SaveData.CoinCount;
            // The taps pass the title, open the settings, then the tutorial list, and pick step 3,
            // which TutorialNumber holds as 2.
            play.Run("seed 7", "tap 540 560", "tap 90 60", "tap 340 410", "tap 540 660", "wait 1.2");
            Assert.Equal(2, TrainingGameController.TutorialNumber);
            Assert.Equal(Localization.GetText("145"), TextOf("NextText"));
            PastTheDemoAndDialog(play, 3);
            for (int shot = 0; shot < 3; shot++)
            {
                Cut(play);
                Assert.True(Play.Until(() => !Game.PlayerShot, 5));
            }
            // Finishing a single step goes back to the title's tutorial list. No coins are added,
            // and TutorialPlayNumber becomes -1.
            play.Run("wait 0.1", BattleTests.Tap(NextButton), "wait 1.2");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
            Assert.True(Play.Shown("TutorialSelectDialog"));
            Assert.Equal((coins, -1), (SaveData.CoinCount, SaveData.TutorialPlayNumber));

            // The end button: out to the title at once, which then offers the world tour once.
            play = new Play();
            play.Run("tap 340 760", "wait 1.2", "call TrainingGameController.TutorialEndButton", "wait 1.2");
            Assert.Equal(1, SaveData.TutorialPlay);
            Assert.True(Play.Shown("WorldTourMoveDialog"));
        }

        [Fact]
        public void TheTutorialsCoinsComeOnlyOnTheFirstPlayAndOnceAStep()
        {
            var play = new Play();
            // The same step is run twice. Both rounds expect 5 coins and step 2, so the second
            // round adds nothing.
            for (int round = 0; round < 2; round++)
            {
                // Step 1 done, twice over: the coins for reaching step 2 come the first time only.
                play.Run("seed 7", "call TitleManager.TutorialMove", "wait 1.2");
                PastTheDemoAndDialog(play, 1);
                for (int shot = 0; shot < 3; shot++)
                {
                    Return(play, 0.12f);
                    Assert.True(Play.Until(() => !Game.PlayerShot, 5));
                }
                play.Run("wait 0.1", BattleTests.Tap(NextButton), "wait 0.1");
                Assert.Equal((5, 2), (SaveData.CoinCount, SaveData.TutorialPlayNumber));
                // The restart keeps the saved coins and step number for the second round.
                play.Restart();
            }
        }
    }
}
