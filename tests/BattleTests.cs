/*
 * Drives the CPU battle and challenge modes end to end through the Play script runner, then checks
 * the screens, SaveData and the records held by JALNEDOR.Server. Title starts a fresh run with
 * seed 7 and the tutorial skipped, and each helper builds on it. Battle picks a difficulty and a
 * level from the CPU list, Challenge scrolls the challenge list to a gimmick and ticks a level,
 * and Gimmick opens a debug challenge with both rackets on the AI. The helpers look objects up by
 * name or type in whatever scene is active, so the "wait 1.2" after each scene change must come
 * before those lookups.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The CPU battle by level and the challenge matches with their gimmick tables.</summary>
    public class BattleTests
    {
        /// <summary>A tap on the middle of an object on the screen.</summary>
        internal static string Tap(Component c)
        {
            // Both coordinates are rounded to whole numbers with the "0" format, so a position of
            // (412.6, 300.2) gives "tap 413 300".
            return "tap " + c.transform.position.x.ToString("0") + " " + c.transform.position.y.ToString("0");
        }

        static LevelSelectNode Level(int level)
        {
            // Picks the node whose first child Text reads the level number. First throws if no
            // node on the page in view shows it, so the tests switch pages with
            // EnemySelectButtonChenge before asking for level 80.
            return UnityEngine.Object.FindObjectsOfType<LevelSelectNode>().First(n => n.GetComponentInChildren<Text>().text == level.ToString());
        }

        static Play Title(bool debug)
        {
            var play = new Play();
            // Seed 7 makes each run repeat the same random choices.
            play.Run("seed 7", "call TitleManager.TutorialSkip");
            if (debug) play.Run("call TitleManager.DebugChenge");
            return play;
        }

        /// <summary>From the CPU battle list: a level at a difficulty, then the match.</summary>
        static void Battle(Play play, int level, int difficulty)
        {
            // The difficulty dropdown is set while the list is open and before the level is
            // tapped, so the match starts at that difficulty. The first wait lets the list scene
            // load so that Level can find its nodes.
            play.Run("call TitleManager.LevelSelectButton", "wait 1.2", "set LevelSelectManager.difficultySetDropdown " + difficulty);
            // The second wait lets the match scene load before callers read it.
            play.Run(Tap(Level(level)), "call LevelSelectManager.BattleStart", "wait 1.2");
        }

        [Fact]
        public void ACPUBattleIsPlayedAtTheChosenLevelPointsAndDifficultyAndAWinGivesMedals()
        {
            var play = Title(debug: true);
            // With 37 stored before the list opens, the list enlarges the node for level 38 to
            // 1.2. Later in this test, after level 81 has been played, it enlarges 81.
            SaveData.LastCPUBattleEnemy = 37;
            play.Run("call TitleManager.LevelSelectButton", "wait 1.2");
            Assert.False(GameObject.Find("Tab2").transform.GetChild(1).gameObject.activeSelf);
            Assert.Equal(new Vector3(1.2f, 1.2f, 1f), Level(38).transform.localScale);
            // One page shows 25 nodes, and level 80 is reached by switching with
            // EnemySelectButtonChenge 3.
            Assert.Equal(25, UnityEngine.Object.FindObjectsOfType<LevelSelectNode>().Length);
            play.Run("call LevelSelectManager.EnemySelectButtonChenge 3", "set LevelSelectManager.pointsSetDropdown 6", "set LevelSelectManager.difficultySetDropdown 1");
            // Restart reopens the game. The points and difficulty chosen before it still apply to
            // the match ("8 points 3 sets", Normal), but the page does not stay and has to be
            // switched again.
            play.Restart();
            play.Run("call TitleManager.LevelSelectButton", "wait 1.2", "call LevelSelectManager.EnemySelectButtonChenge 3");
            play.Run(Tap(Level(80)), "call LevelSelectManager.BattleStart", "wait 1.2");
            Assert.Equal(("Lv.   80", " :  Normal", "8 points 3 sets"), (MatchTests.TextOf("Name"), MatchTests.TextOf("Rank"), MatchTests.TextOf("Level")));
            // The CPU battle shows CPUBattlePauseButton and hides PauseButton.
            Assert.True(Play.Shown("CPUBattlePauseButton"));
            Assert.False(Play.Shown("PauseButton"));

            // Difficulty 1 gives 2 medals: level 80 stores 2, and medal counts 0 and 1 each rise
            // by one.
            play.Run("call PointManager.Win", "wait 1");
            Assert.Equal("CPU    LV.80", MatchTests.TextOf("Enemy"));
            Assert.Equal(2, SaveData.LevelSelectClearLoad(80));
            Assert.Equal((1, 1, 0), (SaveData.MedalCountSaveLoad(0), SaveData.MedalCountSaveLoad(1), SaveData.MedalCountSaveLoad(2)));
            // The medal icons appear only after the result has run on; 4.5 more seconds later the
            // first two are shown and the third is not.
            play.Run("wait 4.5");
            Assert.True(Play.Shown("Medal1") && Play.Shown("Medal2") && !Play.Shown("Medal3"));
            // The record carries the level, the difficulty, the dropdown index 6 rather than the
            // points it names, and the set score "8 - 0" from an 8-point set.
            var record = JALNEDOR.Server.Records().Last(r => r["call"].GetString() == "InsertGameFree");
            Assert.Equal((80, 1, 6, "8 - 0"), (record["enemyId"].GetInt32(), record["difficulty"].GetInt32(), record["pointsSetNumber"].GetInt32(), record["setPoint"].GetString()));
            // A "Send" call is the last record, coming after the insert.
            Assert.Equal("Send", JALNEDOR.Server.Records().Last()["call"].GetString());

            // Next: the next level; a loss gives no medal; back to the list at that level.
            play.Run("wait 5", "call PlayGameController.NextLevelButton", "wait 1.2");
            // NextLevelButton goes straight on to level 81 without passing through the list.
            Assert.Equal("Lv.   81", MatchTests.TextOf("Name"));
            play.Run("call PointManager.Lose", "wait 6");
            // A loss leaves level 81 at 0 medals.
            Assert.Equal(0, SaveData.LevelSelectClearLoad(81));
            play.Run("call PlayGameController.SceneReset", "wait 1.2", "call PlayGameController.LevelSelectButton", "wait 1.2");
            Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
            Assert.Equal(new Vector3(1.2f, 1.2f, 1f), Level(81).transform.localScale);
            // The racket screen's TitleButton, when opened from the list, returns to the list
            // rather than to the title.
            play.Run("call LevelSelectManager.RacketSelectButton", "wait 1.2", "call RacketSelectManager.TitleButton", "wait 1.2");
            Assert.Equal("LevelSelect", SceneManager.GetActiveScene().name);
            // A clear stored directly for level 100 shows that ClearReset wipes levels that were
            // only stored as well as levels played, and also the medal counts.
            SaveData.LevelSelectClearRecord(100, 3);
            play.Run("call LevelSelectManager.ClearReset");
            Assert.Equal((0, 0, 0), (SaveData.LevelSelectClearLoad(80), SaveData.LevelSelectClearLoad(100), SaveData.MedalCountSaveLoad(0)));
            play.Run("call LevelSelectManager.TitleButton", "wait 1.2");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void MedalsGoUpToTheDifficultyPlayedAndOnlyNewOnesCount()
        {
            var play = Title(debug: true);
            // Each row is (difficulty played, medals then stored for level 3, counts 0, 1, 2).
            // Traced: difficulty 0 gives 1 medal and count 0 becomes 1. Difficulty 1 gives 2 and
            // adds to count 1. Difficulty 0 again changes nothing, since level 3 already holds 2.
            // Difficulty 2 gives 3 and adds to count 2. Difficulty 4 keeps 3 and adds nothing.
            var wins = new[] { (0, 1, 1, 0, 0), (1, 2, 1, 1, 0), (0, 2, 1, 1, 0), (2, 3, 1, 1, 1), (4, 3, 1, 1, 1) };
            foreach (var (difficulty, medals, gold, silver, bronze) in wins)
            {
                Battle(play, 3, difficulty);
                // TitleButton returns to the title after each win, because Battle starts from a
                // title menu call.
                play.Run("call PointManager.Win", "wait 1", "call PlayGameController.TitleButton", "wait 1.2");
                Assert.Equal((medals, gold, silver, bronze), (SaveData.LevelSelectClearLoad(3), SaveData.MedalCountSaveLoad(0), SaveData.MedalCountSaveLoad(1), SaveData.MedalCountSaveLoad(2)));
            }
            // Expert at once on a new level: all three.
            Battle(play, 4, 3);
            play.Run("call PointManager.Win", "wait 1");
            Assert.Equal((3, 2, 2, 2), (SaveData.LevelSelectClearLoad(4), SaveData.MedalCountSaveLoad(0), SaveData.MedalCountSaveLoad(1), SaveData.MedalCountSaveLoad(2)));
        }

        /// <summary>From the challenge list: the gimmick in the frame at a level, then Start.</summary>
        static void Challenge(Play play, int gimmick, int level)
        {
            play.Run("call TitleManager.ChallengeSelectButton", "wait 1.2");
            // The scroll bar is set once for each gimmick before the wanted one, each time to 1 -
            // g/6, so gimmick 3 passes about 0.833 and then 0.667, and gimmick 1 sets nothing. The
            // invariant culture keeps a dot as the decimal sign whatever the machine's locale.
            for (int g = 1; g < gimmick; g++) play.Run("set ChallengeSelectManager.scrollBar " + (1f - g / 6f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            // A short wait lets the list settle before the level toggle is looked up.
            play.Run("wait 0.1");
            // Toggles are named one above the level, so level 1 is "Level2".
            play.Run(Tap(GameObject.Find("Level" + (level + 1)).GetComponent<Toggle>()));
            // Checks that the list landed on the wanted gimmick by comparing the panel title with
            // the GimmickType name for that number.
            Assert.Equal(Enum.GetName(typeof(ChallengeSelectManager.GimmickType), gimmick), MatchTests.TextOf("DetailTitle"));
        }

        [Fact]
        public void AChallengeCostsPointsAndIsPlayedOnItsGimmicksTable()
        {
            // Without debug mode and with a new save, the player has no points, so the 20-point
            // challenge is refused.
            var play = Title(debug: false);
            Challenge(play, 2, 1);
            Assert.Equal(("20", true), (MatchTests.TextOf("UsePoint"), Play.Shown("NotPointEnough")));
            play.Run("call ChallengeSelectManager.GimmickSelect");
            Assert.True(Play.Shown("CoinNotEnoughDialog"));
            // The refused select spends nothing and counts no play.
            Assert.Equal((0, 0), (SaveData.PointCount, SaveData.ChallengePlayCount));
            Assert.Equal("ChallengeSelect", SceneManager.GetActiveScene().name);

            // With 25 points kept through the restart, the select goes through and leaves 25 - 20
            // = 5, with one play counted.
            SaveData.PointCount = 25;
            play.Restart();
            Challenge(play, 2, 1);
            Assert.False(Play.Shown("NotPointEnough"));
            play.Run("call ChallengeSelectManager.GimmickSelect", "wait 1.2");
            Assert.Equal((5, 1), (SaveData.PointCount, SaveData.ChallengePlayCount));
            Assert.Equal(("Challenge Mode", " : Slide", " : Normal"), (MatchTests.TextOf("Title"), MatchTests.TextOf("Name"), MatchTests.TextOf("Level")));
            // The CPU's AI number comes from ChallengeSelectManager.EnemyNumber, read at [1][1]
            // for gimmick 2 at level 1.
            Assert.Equal(ChallengeSelectManager.EnemyNumber[1][1], UnityEngine.Object.FindObjectOfType<EnemyRacket>().AINumber);
            Assert.True(Play.Shown("SlideTable"));
            Assert.False(Play.Shown("NormalTable"));

            play.Run("call PlayGameController.PauseButton", "call PlayGameController.PauseChallengeSelectButton", "wait 1.2");
            Assert.Equal("ChallengeSelect", SceneManager.GetActiveScene().name);
            // After leaving through the pause menu, the last challenge record holds gimmick 2 and
            // level 1, and a Send follows it.
            var record = JALNEDOR.Server.Records().Last(r => r["call"].GetString() == "InsertGameChallenge");
            Assert.Equal((2, 1), (record["gimmickNumber"].GetInt32(), record["gimmickLevel"].GetInt32()));
            Assert.Equal("Send", JALNEDOR.Server.Records().Last()["call"].GetString());

            // The world tour afterwards is a plain one again.
            play.Run("call ChallengeSelectManager.TitleButton", "wait 1.2", "call TitleManager.GameButton", "wait 1.2");
            Assert.True(Play.Shown("NormalTable"));
            Assert.Equal("World Tour", MatchTests.TextOf("Title"));
        }

        /// <summary>
        /// Looked up on each use, so it follows the ball of whichever scene is loaded.
        /// </summary>
        static BallMove Ball { get { return UnityEngine.Object.FindObjectOfType<BallMove>(); } }

        /// <summary>A debug challenge on the gimmick given, both sides played by the CPU.</summary>
        static Play Gimmick(int gimmick)
        {
            var play = Title(debug: true);
            // Debug mode lets GimmickSelect start a match with no points saved. The dropdown then
            // puts the chosen gimmick's table in place, and PlayerAIChenge hands the player's
            // racket to the AI so that rallies run with no input.
            play.Run("call TitleManager.ChallengeSelectButton", "wait 1.2", "call ChallengeSelectManager.GimmickSelect", "wait 1.2",
                "set GimickManager.dropDown " + gimmick, "call RacketPlay.PlayerAIChenge");
            return play;
        }

        /// <summary>Waits for the player's shot to cross the net, then puts the ball where given, moving as given.</summary>
        static void PutBall(Vector3 position, Vector3 velocity)
        {
            // The wait ends once a rally is live, at least one shot has been hit and the ball is
            // moving toward +z past z = 0.05, with a limit of 30. Only then is the ball moved, so
            // the planted ball arrives on the CPU's half as if the player had hit it.
            Assert.True(Play.Until(() => !Ball.rallyEnd && Ball.rallyCount > 0 && Ball.GetComponent<Rigidbody>().velocity.z > 0 && Ball.transform.position.z > 0.05f, 30));
            // Position and velocity both overwrite what the physics set, so the gimmick is met the
            // same way on each run.
            Ball.transform.position = position;
            Ball.GetComponent<Rigidbody>().velocity = velocity;
        }

        [Fact]
        public void EachGimmickActsInARally()
        {
            // A ball into a hole falls through and is out.
            Gimmick(1);
            // Dropped straight down onto x 0.55, z 0.7 on the CPU's half, which the test expects
            // to fall through.
            PutBall(new Vector3(0.55f, 0.85f, 0.7f), new Vector3(0, -1f, 0));
            Assert.True(Play.Until(() => Play.Shown("out"), 3));

            // A slide part moves on the ball's landing and comes back after the point.
            Gimmick(2);
            Transform half = GameObject.Find("EnemyHalf").transform;
            PutBall(new Vector3(0, 0.85f, 0.7f), new Vector3(0, -2f, 1f));
            // EnemyHalf's local z must drop below -0.1 soon after the ball lands.
            Assert.True(Play.Until(() => half.localPosition.z < -0.1f, 1));
            Assert.True(Play.Until(() => Ball.rallyEnd, 10));
            // The check is exact equality, so the part must be put back at 0, not only eased near
            // it.
            Assert.True(Play.Until(() => half.localPosition.z == 0, 3));

            // The slope throws the ball aside and the CPU moves to it again.
            Gimmick(4);
            // moveToPosX is non-public, so it is read through reflection, here from the CPU
            // racket.
            FieldInfo aim = typeof(PlayerRacket).GetField("moveToPosX", BindingFlags.Instance | BindingFlags.NonPublic);
            var enemy = UnityEngine.Object.FindObjectOfType<EnemyRacket>();
            PutBall(new Vector3(0.3f, 0.95f, 0.5f), new Vector3(0, -1f, 2f));
            // Read before the bounce, so a change afterwards shows that the CPU reacted to the
            // slope.
            float before = (float)aim.GetValue(enemy);
            // Rising velocity marks the bounce, and after it the ball must move sideways faster
            // than 0.1.
            Assert.True(Play.Until(() => Ball.GetComponent<Rigidbody>().velocity.y > 0, 1));
            Assert.True(Mathf.Abs(Ball.GetComponent<Rigidbody>().velocity.x) > 0.1f);
            Assert.NotEqual(before, (float)aim.GetValue(enemy));

            // The net swings; the CPU aims at the moving half, 0.25 either side of it; a piece the ball leaves drops and comes back.
            Gimmick(5);
            Transform net = GameObject.Find("HitTable").transform.GetChild(1);
            // (y + 180) % 360 - 180 maps the 0 to 360 reading into -180 to 180, so 355 becomes -5
            // and 10 stays 10. The net counts as swung once this value exceeds 5 degrees either
            // way.
            Assert.True(Play.Until(() => Math.Abs((net.eulerAngles.y + 180f) % 360f - 180f) > 5f, 3));
            Gimmick(6);
            Transform moving = GameObject.Find("MovingHalf").transform;
            EnemyAI ai = UnityEngine.Object.FindObjectOfType<EnemyRacket>().GetComponent<EnemyAI>();
            Assert.True(Play.Until(() => moving.position.x > 0.1f, 2));
            // Once the moving half is past x 0.1, both aim points must sit 0.25 from it, within
            // 0.01 either way.
            Assert.InRange(ai.AimSidePositionRight - moving.position.x, 0.24f, 0.26f);
            Assert.InRange(moving.position.x - ai.AimSidePositionLeft, 0.24f, 0.26f);
            Gimmick(7);
            // At least one piece must drop below 0.6 within 60, and then every piece must be back
            // above 0.7.
            Assert.True(Play.Until(() => UnityEngine.Object.FindObjectsOfType<FallOutGimmick>().Any(p => p.transform.position.y < 0.6f), 60));
            Assert.True(Play.Until(() => UnityEngine.Object.FindObjectsOfType<FallOutGimmick>().All(p => p.transform.position.y > 0.7f), 10));
            // Pieces the ball left just before the rally ended drop in no later rally.
            var pieces = UnityEngine.Object.FindObjectsOfType<FallOutGimmick>();
            var fallOut = UnityEngine.Object.FindObjectOfType<FallOutManager>();
            Assert.True(Play.Until(() => !Ball.rallyEnd && Ball.rallyCount > 0, 10));
            // FallCheck runs for the other pieces while a rally is live, and the ball is then put
            // below the table to end that rally at once.
            foreach (var piece in pieces.Skip(1)) fallOut.FallCheck(piece);
            Ball.transform.position = new Vector3(0, -0.1f, 0.5f);
            Assert.True(Play.Until(() => Ball.rallyEnd, 1));
            Assert.True(Play.Until(() => !Ball.rallyEnd && Ball.rallyCount == 1, 10));
            // The kept piece is checked during the next rally's first shot. It drops, while the
            // pieces checked in the ended rally stay up.
            fallOut.FallCheck(pieces[0]);
            Assert.True(Play.Until(() => pieces[0].transform.position.y < 0.7f, 2));
            Assert.All(pieces.Skip(1), p => Assert.True(p.transform.position.y > 0.7f));
        }

        [Fact]
        public void TheDebugPanelPicksTheTableAndChangesTheBallAndGravity()
        {
            // Gimmick 3 shows ForeHoleTable with the right aim point at 0.35. Dropdown 0 gives the
            // normal table and moves the aim point to 0.65.
            var play = Gimmick(3);
            Assert.True(Play.Shown("ForeHoleTable"));
            Assert.Equal(0.35f, UnityEngine.Object.FindObjectOfType<EnemyRacket>().GetComponent<EnemyAI>().AimSidePositionRight);
            play.Run("set GimickManager.dropDown 0");
            Assert.True(Play.Shown("NormalTable"));
            Assert.False(Play.Shown("ForeHoleTable"));
            Assert.Equal(0.65f, UnityEngine.Object.FindObjectOfType<EnemyRacket>().GetComponent<EnemyAI>().AimSidePositionRight);
            // BallSizeChenge and GravityChenge are each toggles: the first call gives scale 1.5
            // and gravity -5, and the second restores 1 and -9.81. Physics.gravity is global, so
            // leaving it at -5 would carry into later tests.
            play.Run("call PlayGameController.DebugUIActiveChenge", "call RigidBodyChenge.BallSizeChenge", "call RigidBodyChenge.GravityChenge");
            Assert.Equal((1.5f, -5f), (Ball.transform.localScale.x, Physics.gravity.y));
            play.Run("call RigidBodyChenge.BallSizeChenge", "call RigidBodyChenge.GravityChenge");
            Assert.Equal((1f, -9.81f), (Ball.transform.localScale.x, Physics.gravity.y));
        }
    }
}
