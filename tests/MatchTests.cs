/*
 * Plays world-tour matches through the Play runner and checks scores, judge calls, screens,
 * SaveData and the records kept by JALNEDOR.Server. Match starts each test from a fresh run with
 * seed 7 and sets EnemyRacket's static opponent number before GameButton. At and Swing turn table
 * spots into screen touches so that strokes can be scripted, and Log captures console text written
 * during a call. Debug runs often end a match at once with PointManager.Win or Lose, while the
 * other tests wait on the ball with Play.Until.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The world-tour match, from the title's GameButton.</summary>
    public class MatchTests
    {
        /// <summary>A new player at the title, debug on or off, the opponent chosen, then the match.</summary>
        internal static Play Match(bool debug, int opponent = 5)
        {
            var play = new Play();
            play.Run("seed 7", "call TitleManager.TutorialSkip");
            if (debug) play.Run("call TitleManager.DebugChenge");
            // Both statics are set before GameButton loads the match scene. Opponent 5 appears as
            // enemyId 6 in the server record.
            EnemyRacket.setNumber = opponent;
            EnemyRacket.aiNumberSet = true;
            play.Run("call TitleManager.GameButton", "wait 1.2");
            return play;
        }

        /// <summary>
        /// GameObject.Find only sees active objects, so this throws when the named text is hidden
        /// or missing.
        /// </summary>
        internal static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
        static BallMove Ball { get { return UnityEngine.Object.FindObjectOfType<BallMove>(); } }

        /// <summary>The screen point of a spot on the touch plane.</summary>
        static string At(float x, float z)
        {
            // Projects the spot on the plane y = 0.95 through the main camera and rounds the
            // screen x and y to whole pixels.
            Vector3 p = Camera.main.WorldToScreenPoint(new Vector3(x, 0.95f, z));
            return p.x.ToString("0") + " " + p.y.ToString("0");
        }

        /// <summary>A forward swing along the ball's line, from behind the ball through it.</summary>
        static void Swing(Play play, float x)
        {
            // The touch starts at z -1.9 and moves in 0.1 steps from -1.8 while z stays at most
            // -1.05. That makes eight moves, the last near -1.1, before the release, so the stroke
            // runs toward the net along a fixed x.
            play.Run("touch " + At(x, -1.9f));
            for (float z = -1.8f; z <= -1.05f; z += 0.1f) play.Run("move " + At(x, z));
            play.Run("release");
        }

        static string Log(Action act)
        {
            // Console output is redirected only for the call and is put back in finally, even when
            // the call throws.
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { act(); }
            finally { Console.SetOut(console); }
            return log.ToString();
        }

        [Fact]
        public void AnAutoPlayedMatchAgainstTheChosenOpponentRunsToTheWorldTourResult()
        {
            // Opponent 5 shows as Gustavus, ranked 95th. PlayerAIChenge then puts the player's
            // racket on the AI too.
            var play = Match(debug: true);
            Assert.Equal(" : Gustavus", TextOf("Name"));
            Assert.Equal(" : 95th", TextOf("Rank"));
            play.Run("call RacketPlay.PlayerAIChenge");

            var game = UnityEngine.Object.FindObjectOfType<PlayGameController>();
            var calls = new HashSet<string>();
            var servers = new HashSet<bool>();
            int longest = 0;
            bool endsChanged = false;
            // Each frame the check records the longest rally, every server seen, whether the stage
            // has turned past 179 degrees, and every text under the Judge panel while it is
            // active. It stops at gameEnd, with a limit of 15 * 60 = 900.
            Assert.True(Play.Until(() =>
            {
                longest = Math.Max(longest, Ball.rallyCount);
                servers.Add(game.ServerIsPlayer);
                endsChanged |= GameObject.Find("Stage").transform.eulerAngles.y > 179f;
                GameObject judge = GameObject.Find("Judge");
                if (judge != null) calls.UnionWith(judge.GetComponentsInChildren<Text>().Select(t => t.text));
                return GameControllerBase.gameEnd;
            }, 15 * 60));

            // A full match must show a rally of four shots or more, a TWOBOUNDS call, both sides
            // serving and a change of ends.
            Assert.True(longest >= 4);
            Assert.Contains("TWOBOUNDS", calls);
            Assert.Equal(2, servers.Count);
            Assert.True(endsChanged);
            play.Run("wait 1");
            Assert.Equal("95th Gustavus", TextOf("Enemy"));
            var record = JALNEDOR.Server.Records().Last(r => r["call"].GetString() == "InsertGameNormal");
            Assert.Equal(6, record["enemyId"].GetInt32());
            string sets = record["setPoint"].GetString();
            // Two or three sets joined by " , ", for example "11 - 7 , 9 - 11 , 11 - 5".
            Assert.Matches(@"^\d+ - \d+( , \d+ - \d+){1,2}$", sets);
            // Result 0 marks a player win, judged by the player holding 2 sets, and 1 marks a
            // loss.
            Assert.Equal(TextOf("PlayerSetCount") == "2" ? 0 : 1, record["result"].GetInt32());
        }

        [Fact]
        public void TouchServesAndReturnsCrossTheNet()
        {
            var play = Match(debug: false);
            play.Run("wait 6");
            // A swing alone serves: the ball bounces on the player's side, then on the CPU's.
            Swing(play, 0f);
            var game = UnityEngine.Object.FindObjectOfType<PlayGameController>();
            Assert.True(Play.Until(() => game.pointIsPlayer, 2));
            // The CPU returns; the player meets the ball on its line.
            Assert.True(Play.Until(() => Ball.rallyCount == 2 && Ball.transform.position.z < -0.7f, 3));
            Swing(play, Ball.transform.position.x);
            Assert.Equal(3, Ball.rallyCount);
            Assert.True(Play.Until(() => game.pointIsPlayer, 2));
            Assert.True(Ball.transform.position.z > 0);

            // The next serve is the player's again: a double tap tosses the ball up, a swing hits it.
            Assert.True(Play.Until(() => Ball.rallyCount == 0 && !game.serveInterval, 6));
            float x = Ball.transform.position.x;
            // Two taps at the ball's spot toss it up. It must climb above 1.2 and come back below
            // 1.1 before the swing, which makes that swing the rally's first shot.
            play.Run("tap " + At(x, -1.9f), "tap " + At(x, -1.9f));
            Assert.True(Ball.serveThrow);
            Assert.True(Play.Until(() => Ball.transform.position.y > 1.2f, 1));
            Assert.True(Play.Until(() => Ball.transform.position.y < 1.1f, 2));
            Swing(play, x);
            Assert.Equal(1, Ball.rallyCount);
        }

        [Fact]
        public void JudgeCallsOutNetAndLet()
        {
            var play = Match(debug: false);
            play.Run("wait 6");
            // A serve that flies past the table without its first bounce is out.
            play.Run("touch " + At(0, -1.9f), "move " + At(0, -1.0f), "move " + At(0, -0.3f), "release");
            Assert.True(Play.Until(() => Play.Shown("out"), 3));
            play.Run("wait 2.6");
            Assert.Equal("1", TextOf("EnemyScore"));

            // A serve into the net: the net is called and the CPU scores.
            play.Run("wait 3");
            var rb = Ball.GetComponent<Rigidbody>();
            Swing(play, 0f);
            Play.Until(() => Ball.serveBoundCheck, 1);
            // Once serveBoundCheck is set, the ball is put low just short of the net and sent
            // straight at it at 3 along z.
            Ball.transform.position = new Vector3(0, 0.85f, -0.3f);
            rb.velocity = new Vector3(0, 0, 3f);
            Assert.True(Play.Until(() => Play.Shown("net"), 3));
            play.Run("wait 2.6");
            Assert.Equal("2", TextOf("EnemyScore"));

            // The serve has passed to the CPU: its first serve lands and goes unreturned; its next
            // touches the net, lands in, and is played again.
            Assert.True(Play.Until(() => TextOf("EnemyScore") == "3", 10));
            Assert.True(Play.Until(() => Ball.serveBoundCheck, 6));
            // Placed just past the net on the CPU's side, rising a little and moving toward the
            // player, the ball touches the net and is called a let, so the score stays 3 - 0.
            Ball.transform.position = new Vector3(0, 0.92f, 0.1f);
            rb.velocity = new Vector3(0, 0.5f, -2f);
            Assert.True(Play.Until(() => Play.Shown("let"), 3));
            play.Run("wait 3");
            Assert.Equal("3", TextOf("EnemyScore"));
            Assert.Equal("0", TextOf("PlayerScore"));
        }

        [Fact]
        public void AWinPassesTheOpponentUnlocksTheNextRacketAndReachesTheServer()
        {
            var play = Match(debug: true, opponent: 12);
            // One rank short of the threshold that unlocks racket 1, so this win is what reaches
            // it.
            SaveData.PlayerRankingNumber = RacketData.UnLockNumber[1] - 1;
            play.Run("wait 3", "call PointManager.Win", "wait 1");
            Assert.True(Play.Shown("WinUI"));
            Assert.Equal(RacketData.UnLockNumber[1], SaveData.PlayerRankingNumber);
            Assert.Equal(1, SaveData.RacketOpenLoad(RacketData.racketModlData[1].racketID));
            var records = JALNEDOR.Server.Records();
            var game = records.Last(r => r["call"].GetString() == "InsertGameNormal");
            // An immediate debug win scores "11 - 0" with result 0.
            Assert.Equal("11 - 0", game["setPoint"].GetString());
            Assert.Equal(0, game["result"].GetInt32());
            Assert.Equal("Send", records.Last()["call"].GetString());
        }

        [Fact]
        public void PauseStopsTheGameAndTheButtonsLeaveThroughTheInterstitial()
        {
            var play = Match(debug: false);
            play.Run("wait 3", "call PlayGameController.PauseButton");
            // Pause sets timeScale to 0, so Time.time does not move through the 5 waited. The
            // second PauseButton sets it back to 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Play.Shown("PauseDialog"));
            float time = Time.time;
            play.Run("wait 5");
            Assert.Equal(time, Time.time);
            play.Run("call PlayGameController.PauseButton");
            Assert.Equal(1f, Time.timeScale);

            // Retry: the same opponent again, after an ad.
            Assert.Contains("Ad: interstitial AdInterstitialWorldTour ran", Log(() => play.Run("call PlayGameController.SceneReset", "wait 1.2")));
            Assert.Equal(5, UnityEngine.Object.FindObjectOfType<EnemyRacket>().AINumber);
            Assert.Equal(1, SaveData.RankingPlayCount);
            // Next level: the next opponent.
            play.Run("call PlayGameController.NextLevelButton", "wait 1.2");
            Assert.Equal(6, UnityEngine.Object.FindObjectOfType<EnemyRacket>().AINumber);
            play.Run("call PlayGameController.RankingButton", "wait 1.2");
            Assert.Equal("Ranking", SceneManager.GetActiveScene().name);

            // A new match is started to check the title exit.
            play = Match(debug: false);
            play.Run("call PlayGameController.TitleButton", "wait 1.2");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void RatePromptsFollowAMatchByTheCounts()
        {
            var play = Match(debug: true);
            // One short of ServerSave.RateDialogShowCount, so this win brings up RateDialog, and
            // RateButton then records AppRateFlg 1.
            SaveData.AppRateCount = ServerSave.RateDialogShowCount - 1;
            play.Run("call PointManager.Win");
            Assert.True(Play.Shown("RateDialog"));
            play.Run("call RateDialogTitle.RateButton");
            Assert.Equal(1, SaveData.AppRateFlg);

            // The second prompt waits for an answer to the first.
            play = Match(debug: true);
            // A new Match starts a fresh run in which the first prompt is unanswered, so the
            // second prompt stays hidden even at the count.
            SaveData.SecondAppRateCount = ServerSave.RateDialogShowCount;
            play.Run("call PointManager.Win");
            Assert.False(Play.Shown("SecondRate"));

            play = Match(debug: true);
            SaveData.AppRateFlg = 1;
            SaveData.SecondAppRateCount = ServerSave.RateDialogShowCount - 1;
            // A loss brings no second prompt here. After Restart a win does, and NeverButton then
            // sets FirstAppRateFlg.
            play.Run("call PointManager.Lose");
            Assert.False(Play.Shown("SecondRate"));
            play.Restart();
            play.Run("call TitleManager.DebugChenge", "call TitleManager.GameButton", "wait 1.2", "call PointManager.Win");
            Assert.True(Play.Shown("SecondRate"));
            play.Run("call SecondRateDialog.NeverButton");
            Assert.Equal(1, SaveData.FirstAppRateFlg);
        }

        [Fact]
        public void TheDebugPanelSetsTheMatchUp()
        {
            var play = Match(debug: true);
            var game = UnityEngine.Object.FindObjectOfType<PlayGameController>();
            var points = UnityEngine.Object.FindObjectOfType<PointManager>();
            var player = UnityEngine.Object.FindObjectOfType<RacketPlay>();
            // The camera, turned by a deep shot, keeps its pitch when the angle toggle goes off.
            Transform camera = UnityEngine.Object.FindObjectOfType<CameraMove>().transform;
            // Pitch 10 and yaw 5. CameraAngleMove zeroes the yaw and keeps the pitch.
            camera.localRotation = Quaternion.Euler(10f, 5f, 0);
            play.Run("call PlayGameController.CameraAngleMove");
            Assert.Equal(10f, camera.localEulerAngles.x, 1);
            Assert.Equal(0f, camera.localEulerAngles.y, 1);
            // Opens the debug panel, then sets the set count to 5.
            play.Run("call PlayGameController.DebugUIActiveChenge", "set PointManager.setCountInputField 5");
            Assert.Equal(5, points.SetCount);
            // Each call flips one setting: the curve goes off, Lob goes on, both camera moves go
            // off, and the curve toggle shows off.
            play.Run("call PlayGameController.CurveChenge", "call PlayGameController.LobOrDrop", "call PlayGameController.CameraPosMove");
            Assert.False(GameControllerBase.CurveCheck);
            Assert.True(GameControllerBase.Lob);
            Assert.False(CameraMove.moveRotateCheck);
            Assert.False(CameraMove.movePositionCheck);
            Assert.False(GameObject.Find("CurveToggle").GetComponent<Toggle>().isOn);
            play.Run("call PlayGameController.SubCameraActiveChenge");
            Assert.True(Play.Shown("SubCamera2"));
            // SubCameraActiveChenge shows SubCamera2, and SubCameraChenge swaps it for SubCamera1.
            play.Run("call PlayGameController.SubCameraChenge");
            Assert.True(Play.Shown("SubCamera1"));
            Assert.False(Play.Shown("SubCamera2"));
            play.Run("set RacketPlay.aiNumberDropdown 50");
            // The style label follows the level stored for roster entry 50.
            Assert.Equal(AIParameter.LevelPlayStyle(EnemyAI.aiPara[50].level), TextOf("AIStyle"));
            play.Run("set RacketPlay.powerInputField 30", "set RacketPlay.spinInputField 40", "set RacketPlay.staminaInputField 20");
            // The racket's ranks, stamina and miss flag are non-public fields on RacketBase, read
            // here by reflection.
            Func<string, object> racket = name => typeof(RacketBase).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(player);
            Assert.Equal((30f, 40f, 20f), (racket("powerRank"), racket("spinRank"), racket("stamina")));
            // Tired, a smash can be missed.
            play.Run("call RacketPlay.PlayerAIChenge");
            // With stamina 20 and the AI playing, the wait is for a live rally with the ball
            // heading to the player. smashCheck is then set so the player's next hit is a smash,
            // which must come out as a miss.
            Assert.True(Play.Until(() => !Ball.rallyEnd && Ball.rallyCount > 0 && Ball.GetComponent<Rigidbody>().velocity.z < 0, 30));
            Ball.smashCheck = true;
            Assert.True(Play.Until(() => Ball.hitIsPlayer, 3));
            Assert.True((bool)racket("miss"));
            // With SetCount 5, the loss ends the match at 0 sets to 3.
            play.Run("call PointManager.Lose");
            Assert.True(Play.Shown("LoseUI"));
            Assert.Equal(("0", "3"), (TextOf("PlayerSetCount"), TextOf("EnemySetCount")));
        }
    }
}
