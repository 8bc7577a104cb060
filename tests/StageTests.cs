/*
 * Plays the stage mode through Play's commands: Stages opens the stage list for a new player with
 * the first stages cleared from the debug panel, and ScrollTo and Node read the list state. The
 * tests then start matches, gimmick stages and training stages from that list and check SaveData,
 * the scene objects and the calls recorded by the server. Each test builds its own Play, so lives,
 * coins and cleared stages start fresh; the seed command fixes the game's randomness.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The stage mode: the stage table, the StageSelect list, and stage matches, gimmick stages and training stages.</summary>
    public class StageTests
    {
        /// <summary>
        /// Reuses the text reader from MatchTests.
        /// </summary>
        static string TextOf(string name) { return MatchTests.TextOf(name); }
        /// <summary>
        /// The list content's first child is not a stage, so child n is stage n and there are
        /// childCount - 1 stages.
        /// </summary>
        static Transform Content { get { return GameObject.Find("StageList").transform.GetChild(0); } }

        /// <summary>The state a stage's node shows: NextUI, LockUI or ClearUI, and its racket badge.</summary>
        static (string state, bool badge) Node(int stage)
        {
            // A node's state is the name of its first active child that carries a
            // StageSelectState.
            Transform parent = Content.GetChild(stage).GetChild(0);
            return (parent.Cast<Transform>().First(t => t.gameObject.activeSelf && t.GetComponent<StageSelectState>() != null).name,
                parent.Cast<Transform>().First(t => t.name == "RacketOpenImage").gameObject.activeSelf);
        }

        /// <summary>A new player (debug on) at the stage list, with the first stages cleared by the debug panel.</summary>
        static Play Stages(int cleared = 0)
        {
            var play = new Play();
            // A fixed seed keeps the matches the same from run to run; debug mode shows the
            // stage-open panel used next.
            play.Run("seed 7", "call TitleManager.TutorialSkip", "call TitleManager.DebugChenge");
            // The number typed into the debug panel clears stages 1 up to it, as the first test's
            // MaxClearStage of 53 shows.
            if (cleared > 0) play.Run("set TitleManager.stageOpenInput " + cleared, "call TitleManager.StageOpen");
            play.Run("call TitleManager.StageSelectButton", "wait 1.2");
            return play;
        }

        /// <summary>Scrolls the stage (1 to 910) into the frame.</summary>
        static void ScrollTo(Play play, int stage)
        {
            // The scrollbar runs from 1 at stage 1 to 0 at stage 910; stage 56 gives 1 - 55/909,
            // about 0.9395.
            play.Run("set StageSelectManager.scrollbar " + (1f - (stage - 1) / 909f).ToString(CultureInfo.InvariantCulture), "wait 0.1");
        }

        /// <summary>
        /// FindObjectOfType returns null when the list scene is not loaded.
        /// </summary>
        static StageSelectManager Manager { get { return Object.FindObjectOfType<StageSelectManager>(); } }

        [Fact]
        public void TheListShowsEveryStageByItsStateAndOpensAtTheNextOne()
        {
            var play = Stages(cleared: 53);
            // Stage 53 is stored as cleared (1) and 54 as not (0).
            Assert.Equal((53, 1, 0), (SaveData.MaxClearStage, SaveData.StageClearLoad(53), SaveData.StageClearLoad(54)));
            Assert.Equal(910, Content.childCount - 1);
            // Stage 53 is cleared, 54 is the next to play, and 55 is already locked.
            Assert.Equal(("ClearUI", "NextUI", "LockUI"), (Node(53).state, Node(54).state, Node(55).state));
            Assert.Equal("Stage 55", Content.GetChild(55).GetComponentInChildren<Text>().text);
            Assert.Equal("Table0", Content.GetChild(53).GetComponentsInChildren<Image>().First(i => i.name == "TableImage").sprite.name);
            // Stage 55 carries a racket badge and stage 54 does not.
            Assert.True(Node(55).badge);
            Assert.False(Node(54).badge);
            // It opens at the stage to play next: its opponent's racket, country and bars.
            Assert.Equal(53, Manager.SelectStageID);
            AIParameter enemy = EnemyAI.aiPara[StageSelectManager.stageMsts[53].enemyNumber];
            Assert.NotNull(GameObject.Find("RacketModel" + enemy.racketNumber + "(Clone)"));
            Assert.Equal(enemy.power / RacketData.PowerMaxRank, GameObject.Find("powerBar").GetComponent<Image>().fillAmount, 3);
            // eulerAngles.y lies in 0 to 360, so the expected angle is folded there too: a country
            // giving -200 becomes (-200 + 360) % 360 = 160.
            Assert.Equal(((-20f * (int)enemy.country) % 360f + 360f) % 360f, GameObject.Find("Globe").transform.eulerAngles.y, 1);
            // A locked stage: question marks and a black model; it cannot be chosen.
            ScrollTo(play, 56);
            Assert.True(Play.Shown("QuestionMark"));
            Assert.Equal(0f, GameObject.Find("RacketModelCheck").GetComponentInChildren<MeshRenderer>().material.color.r);
            // Scrolling onto a locked stage leaves the chosen stage at 53.
            Assert.Equal(53, Manager.SelectStageID);
        }

        [Fact]
        public void AStageMatchTakesALifeShowsItsContentsAndAWinRecordsItAndSendsIt()
        {
            var play = Stages();
            play.Run("call StageSelectManager.StartButton", "wait 1.2");
            // Starting a stage takes one life.
            Assert.Equal(("Game", ServerSave.LifeMax - 1), (SceneManager.GetActiveScene().name, SaveData.LifeCount));
            Assert.Equal(("Stage 1", EnemyAI.aiPara[0].nameENG, "3 points 1 sets"), (TextOf("StageTitle"), TextOf("Contents"), TextOf("Rule")));
            Assert.False(Play.Shown("Cleared"));
            // Until runs up to 180 frames (3 seconds) for the tutorial dialog to appear.
            Assert.True(Play.Until(() => Play.Shown("StageTutorialDialog"), 3));
            Assert.False(Play.Shown("StageContents"));
            play.Run("call PointManager.Win", "wait 1");
            Assert.Equal(("Stage 1", "1"), (TextOf("Enemy"), TextOf("PlayerSetCount")));
            // The first clear gives the life back to LifeMax and saves stage 1 as cleared and as
            // the largest cleared.
            Assert.Equal((ServerSave.LifeMax, 1, 1), (SaveData.LifeCount, SaveData.StageClearLoad(1), SaveData.MaxClearStage));
            var record = JALNEDOR.Server.Records().Last(r => r["call"].GetString() == "InsertGameStage");
            // A win is sent with result 0 and the set score as text.
            Assert.Equal((1, 0, "3 - 0", 0), (record["stageNumber"].GetInt32(), record["continueCount"].GetInt32(), record["setPoint"].GetString(), record["result"].GetInt32()));
            // The last call recorded is Send.
            Assert.Equal("Send", JALNEDOR.Server.Records().Last()["call"].GetString());

            // With no life, the life shop instead.
            play.Run("call PlayGameController.StageSelectButton", "wait 1.2");
            // With no lives, start opens the life shop and stays on the stage list.
            SaveData.LifeCount = 0;
            play.Run("call StageSelectManager.StartButton", "wait 1.2");
            Assert.True(Play.Shown("LifeShopDialog"));
            Assert.Equal("StageSelect", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ALostStageCanBeContinuedAtDeuceForCoins()
        {
            var play = Stages(cleared: 300);
            ScrollTo(play, 301);
            // Exactly one continue's worth of coins, so the continue below leaves 0.
            SaveData.CoinCount = ServerSave.ContinueCost;
            play.Run("call StageSelectManager.StartButton", "wait 4", "call PointManager.Lose", "wait 0.5");
            Assert.True(Play.Shown("ContinueDialog"));
            float angle = GameObject.Find("Stage").transform.eulerAngles.y;
            play.Run("call PointManager.Continue", "wait 0.1");
            Assert.Equal(0, SaveData.CoinCount);
            Assert.Contains(JALNEDOR.Server.Records(), r => r["call"].GetString() == "InsertDiamondUse");
            // A continue resumes at 10-10 with the sets at 1-1.
            Assert.Equal(("10", "10", "1", "1"), (TextOf("PlayerScore"), TextOf("EnemyScore"), TextOf("PlayerSetCount"), TextOf("EnemySetCount")));
            // The table turns half a turn; the absolute difference is 180 whichever side of 360
            // the new angle lands.
            Assert.Equal(180f, Mathf.Abs(GameObject.Find("Stage").transform.eulerAngles.y - angle), 1);
            // Lost again with no coins: the shop, then No: the dialog goes and the loss is sent.
            play.Run("call PointManager.Lose", "wait 0.5", "call PointManager.Continue");
            // With no coins left, Continue opens the coin shop.
            Assert.True(Play.Shown("CoinShop"));
            play.Run("call PointManager.ContinueCancel", "wait 1");
            Assert.Equal((true, false), (Play.Shown("LoseUI"), Play.Shown("ContinueDialog")));
            var record = JALNEDOR.Server.Records().Last(r => r["call"].GetString() == "InsertGameStage");
            // Declining sends the loss as result 1 for stage 301.
            Assert.Equal((301, 1), (record["stageNumber"].GetInt32(), record["result"].GetInt32()));
        }

        [Fact]
        public void NextRetryAndTheWaysBackFromAStage()
        {
            var play = Stages();
            play.Run("call StageSelectManager.StartButton", "wait 4", "call PointManager.Win", "wait 1");
            play.Run("call PlayGameController.NextLevelButton", "wait 1.2");
            // The win gave the life back and Next took one for stage 2.
            Assert.Equal((2, ServerSave.LifeMax - 1), (StageMst.StageNumCheck, SaveData.LifeCount));
            Assert.Equal("Stage 2", TextOf("StageTitle"));
            play.Run("wait 3", "call PlayGameController.SceneReset", "wait 1.2");
            // Retrying the same stage takes another life.
            Assert.Equal((2, ServerSave.LifeMax - 2), (StageMst.StageNumCheck, SaveData.LifeCount));
            // From the pause dialog, the result is sent before the list.
            int sent = JALNEDOR.Server.Records().Count(r => r["call"].GetString() == "InsertGameStage");
            play.Run("wait 3", "call PlayGameController.PauseButton", "call PlayGameController.PauseStageSelectButton", "wait 1.2");
            Assert.Equal("StageSelect", SceneManager.GetActiveScene().name);
            // Leaving through pause sends exactly one more InsertGameStage record.
            Assert.Equal(sent + 1, JALNEDOR.Server.Records().Count(r => r["call"].GetString() == "InsertGameStage"));
            play.Run("call StageSelectManager.RacketSelectButton", "wait 1.2", "call RacketSelectManager.TitleButton", "wait 1.2");
            // Back from a racket select opened from the stage list returns to the stage list.
            Assert.Equal("StageSelect", SceneManager.GetActiveScene().name);
            play.Run("call StageSelectManager.TitleButton", "wait 1.2");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void GimmickAndTrainingStagesPlayTheirTablesAndDrills()
        {
            // Stages 5 and 10 are the gimmick and training stages checked, so nine are cleared to
            // open stage 10.
            var play = Stages(cleared: 9);
            ScrollTo(play, 5);
            play.Run("call StageSelectManager.StartButton", "wait 1.2");
            // Stage 5 plays on the hole table.
            Assert.True(Play.Shown("HoleTable"));
            Assert.Equal("Hole : " + EnemyAI.aiPara[0].nameENG, TextOf("Contents"));

            play.Run("call PlayGameController.TitleButton", "wait 1.2", "call TitleManager.StageSelectButton", "wait 1.2");
            ScrollTo(play, 10);
            play.Run("call StageSelectManager.StartButton", "wait 1.2");
            Assert.Equal(("Training", TrainingGameController.TrainingMenu.Break), (SceneManager.GetActiveScene().name, Object.FindObjectOfType<TrainingGameController>().menu));
            // The training stage shows its drill and a 30-second limit, needing 10 breaks.
            Assert.Equal(("Stage 10", "Break", "10 / 30s"), (TextOf("StageTitle"), TextOf("Contents"), TextOf("Rule")));
            Assert.Equal("0/10", TextOf("ClearCheck"));
            Assert.False(Play.Shown("StartCount"));
            // The start count shows only after the first 2.1 seconds.
            play.Run("wait 2.1");
            Assert.True(Play.Shown("StartCount"));
            play.Run("wait 4.5");
            // After 4.5 more seconds the clock has run down below 30.
            Assert.True(float.Parse(TextOf("Time"), CultureInfo.InvariantCulture) < 30f);

            // Left through the pause dialog after a continue, which is sent; the next start has none.
            SaveData.CoinCount = ServerSave.ContinueCost;
            // The wait runs the 30-second limit out, then a continue is bought and the stage is
            // left through pause.
            play.Run("wait 30", "call TrainingGameController.Continue", "wait 1.2", "call TrainingGameController.PauseButton", "call TrainingGameController.PauseStageSelectButton", "wait 1.2");
            // The record sent on leaving counts the one continue.
            Assert.Equal(1, JALNEDOR.Server.Records().Last(r => r["call"].GetString() == "InsertGameStage")["continueCount"].GetInt32());
            ScrollTo(play, 10);
            // The new start waits past the opening count and intro.
            play.Run("call StageSelectManager.StartButton", "wait 6.6");

            // Its clear: the same records and rewards as a match.
            SaveData.LifeCount = 1;
            // The score is set one short of the 10 needed, so one more break clears the stage.
            Object.FindObjectOfType<TrainingCheck>().scoreCount = 9;
            TrainingTests.Return(play, 0.3f);
            TrainingTests.InThePath(Object.FindObjectOfType<BreakObje>());
            Assert.True(Play.Until(() => Play.Shown("WinUI"), 6));
            Assert.Equal(("Stage 10", "10/10"), (TextOf("Enemy"), TextOf("ScoreText")));
            // The training clear saves the stage and the largest cleared stage like a match.
            Assert.Equal((2, 1, 10), (SaveData.LifeCount, SaveData.StageClearLoad(10), SaveData.MaxClearStage));
            var record = JALNEDOR.Server.Records().Last(r => r["call"].GetString() == "InsertGameStage");
            // The record for the new start has a continue count of 0.
            Assert.Equal((10, 0), (record["stageNumber"].GetInt32(), record["continueCount"].GetInt32()));
        }

        [Fact]
        public void TheStageRulesLockLivesRacketsAndTheLastStage()
        {
            // A stage is locked while it is past the one after the largest cleared.
            var play = Stages(cleared: 2);
            // With two stages cleared, stage 3 is next and stage 4 is locked.
            Assert.Equal(("ClearUI", "NextUI", "LockUI"), (Node(2).state, Node(3).state, Node(4).state));

            // The first clear gives a life below the maximum, a replay none; the stage's clear opens its racket.
            play = Stages(cleared: 54);
            play.Run("call StageSelectManager.StartButton", "wait 4", "call PointManager.Win", "wait 1");
            // Stage 55's first clear gives the life back and opens racketModlData[1], the badge
            // shown on node 55.
            Assert.Equal((ServerSave.LifeMax, 1), (SaveData.LifeCount, SaveData.RacketOpenLoad(RacketData.racketModlData[1].racketID)));
            // A replay takes a life on start and gives none back on the win, leaving LifeMax - 1.
            play.Run("call PlayGameController.SceneReset", "wait 4", "call PointManager.Win", "wait 1");
            Assert.Equal(ServerSave.LifeMax - 1, SaveData.LifeCount);

            // The last stage, a spin drill, has no Next.
            play = Stages(cleared: 909);
            // Stage 910 opens as stageMsts[909], a spin drill.
            play.Run("call StageSelectManager.StartButton", "wait 7.5");
            // The score is set one short of the stage's target, so the spin break below clears it.
            Object.FindObjectOfType<TrainingCheck>().scoreCount = StageSelectManager.stageMsts[909].score - 1;
            TrainingTests.Return(play, 0.12f);
            TrainingTests.InThePath(Object.FindObjectOfType<SpinBreakObje>());
            Assert.True(Play.Until(() => Play.Shown("WinUI"), 6));
            // The last stage has no Next button.
            Assert.False(Play.Shown("NextLevelButton"));
        }
    }
}
