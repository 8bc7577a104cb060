using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>The rules a match rests on: points, sets, the serve, and the CPU's choices.</summary>
    public class MatchRuleTests
    {
        [Fact]
        public void DeuceNeedsTwoClearPointsAndTwoSetsWinTheMatch()
        {
            MatchTests.Match(debug: false);
            var points = Object.FindObjectOfType<PointManager>();
            for (int i = 0; i < 10; i++)
            {
                points.SetChenge(true);
                points.SetChenge(false);
            }
            Assert.True(points.Deuce);
            Assert.True(Judge.DeuseFlag);
            Assert.False(points.SetChenge(true));
            Assert.True(points.Deuce);
            Assert.True(points.SetChenge(true));
            Assert.Equal("1", MatchTests.TextOf("PlayerSetCount"));
            Assert.Equal("0", MatchTests.TextOf("PlayerScore"));

            // 11-9 ends the set at once; a second set of three wins the match.
            for (int i = 0; i < 9; i++)
            {
                points.SetChenge(false);
                points.SetChenge(true);
            }
            Assert.False(points.SetChenge(true));
            Assert.True(points.SetChenge(true));
            Assert.True(GameControllerBase.gameEnd);
            Assert.True(Play.Shown("WinUI"));
        }

        [Fact]
        public void TheServeChangesEveryTwoPointsEveryPointAtDeuceAndEverySet()
        {
            MatchTests.Match(debug: false);
            var game = Object.FindObjectOfType<PlayGameController>();
            var servers = new List<bool>();
            for (int i = 0; i < 20; i++)
            {
                game.pointIsPlayer = i % 2 == 0;
                game.GameReset();
                servers.Add(game.ServerIsPlayer);
            }
            Assert.Equal(new[] { true, false, false, true, true, false }, servers.GetRange(0, 6));
            // 10-10, 11-10 and 11-11: deuce, and the serve passes every point.
            for (int i = 0; i < 2; i++)
            {
                bool before = game.ServerIsPlayer;
                game.pointIsPlayer = i == 0;
                game.GameReset();
                Assert.NotEqual(before, game.ServerIsPlayer);
            }
            // The set goes 13-11: ends change, and the other side serves first.
            game.pointIsPlayer = true;
            game.GameReset();
            game.GameReset();
            Assert.Equal(180f, GameObject.Find("Stage").transform.eulerAngles.y, 1);
            Assert.False(game.ServerIsPlayer);
        }

        [Fact]
        public void TheCPUChoosesItsShotByLevelStyleAndSituation()
        {
            MatchTests.Match(debug: false);
            var ai = Object.FindObjectOfType<EnemyRacket>().GetComponent<EnemyAI>();
            var hitPower = new Vector3(0, 2.6f, -4.2f);
            EnemyAI.EnemyStyle style;

            // The weakest, early in a rally, from the middle: a safe ball to the centre.
            ai.EnemyNumber = 0;
            ai.AIInstance();
            ai.AIThink(1, 0, 1, hitPower, new Vector3(0, 0.9f, 1.5f), new Vector3(0, 0.95f, -1.5f), new Vector3(0, 0.9f, 1.5f), out style);
            Assert.Equal(EnemyAI.EnemyStyle.CenterAim, style);

            // A level-7 hitter, late in a long rally, a high ball near the net: a fast attack.
            ai.EnemyNumber = 95;
            ai.AIInstance();
            ai.AIThink(12, 6, 1, hitPower, new Vector3(0.5f, 1.2f, 1.2f), new Vector3(0, 0.95f, -1.6f), new Vector3(0.5f, 1.2f, 1.2f), out style);
            Assert.Equal(EnemyAI.EnemyStyle.Speed, style);

            // The top player, the player far out to the right: the other side, left of the centre.
            ai.EnemyNumber = 99;
            ai.AIInstance();
            Vector3 shot = ai.AIThink(1, 0, 1, hitPower, new Vector3(0, 0.9f, 1.6f), new Vector3(0.8f, 0.95f, -1.4f), new Vector3(0, 0.9f, 1.6f), out style);
            Assert.Equal(EnemyAI.EnemyStyle.OppositeSide, style);
            Assert.InRange(shot.x, -0.65f, 0f);
            Assert.True(shot.z < 0);
        }

        [Fact]
        public void TheRosterClampsTheOpponentNumber()
        {
            MatchTests.Match(debug: false);
            var ai = Object.FindObjectOfType<EnemyRacket>().GetComponent<EnemyAI>();
            ai.EnemyNumber = -3;
            ai.AIInstance();
            Assert.Same(EnemyAI.aiPara[0], ai.para);
            ai.EnemyNumber = 150;
            ai.AIInstance();
            Assert.Same(EnemyAI.aiPara[EnemyAI.aiPara.Count - 1], ai.para);
            Assert.Equal(99, ai.para.EnemyId);
        }
    }
}
