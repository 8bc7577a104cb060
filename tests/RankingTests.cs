/*
 * Drives the ranking, racket select and debug scenes through Play's text commands and checks the
 * result by reading the live scene tree. Row, RowCount and Child read the RankingList content,
 * whose first child is not a row, so row i sits at child i+1. Ranking builds a fresh Play with a
 * chosen player rank, and ScrollTo then moves the chosen row in small scrollbar steps. The game's
 * state sits in statics such as SaveData, and each Play resets them, so every test starts from its
 * own install. Angle folds rotations into -180 to 180 so wrapped angles can be compared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The world ranking, the name and country dialog, the racket select and the title's debug scenes.</summary>
    public class RankingTests
    {
        /// <summary>A row of the list as shown: rank, name, flag, locked, racket badge, chosen.</summary>
        internal static (string rank, string name, string flag, bool locked, bool badge, bool chosen) Row(int index)
        {
            // The index+1 skips the content's first child; RowCount subtracts the same one, so
            // rows run 0 to RowCount-1.
            Transform row = GameObject.Find("RankingList").transform.GetChild(0).GetChild(index + 1);
            Transform node = row.GetChild(0);
            // Chosen is read from the frame's blue channel being under 1, so any tint that lowers
            // blue counts as chosen.
            return (Child(node, "Rank").GetComponent<Text>().text, Child(node, "Name").GetComponent<Text>().text,
                Child(node, "Flag").GetComponent<Image>().sprite.name, Child(node, "Lock").gameObject.activeSelf,
                Child(node, "RacketOpenImage").gameObject.activeSelf, Child(node, "Frame").GetComponent<Image>().color.b < 1f);
        }

        /// <summary>
        /// First throws when no child has the name, so a renamed node fails the test at once
        /// instead of returning a wrong row.
        /// </summary>
        static Transform Child(Transform parent, string name) { return parent.Cast<Transform>().First(c => c.name == name); }

        /// <summary>An angle from -180 to 180.</summary>
        static float Angle(float degrees) { return ((degrees % 360f) + 540f) % 360f - 180f; }

        /// <summary>
        /// With 100 opponents and the player this is 101.
        /// </summary>
        static int RowCount { get { return GameObject.Find("RankingList").transform.GetChild(0).childCount - 1; } }

        /// <summary>
        /// Play's constructor already started the game, so the player rank set here lasts into the
        /// title and ranking scenes that follow; the 1.2-second wait lets the scene change finish.
        /// </summary>
        static Play Ranking(int playerRanking = 0, bool debug = false)
        {
            var play = new Play();
            SaveData.PlayerRankingNumber = playerRanking;
            play.Run("call TitleManager.TutorialSkip");
            if (debug) play.Run("call TitleManager.DebugChenge");
            play.Run("call TitleManager.RankingButton", "wait 1.2");
            return play;
        }

        /// <summary>Scrolls the list a row a step to the row given, as a finger drags it.</summary>
        static void ScrollTo(Play play, int index)
        {
            // The scrollbar runs from 1 at the top row to 0 at the bottom. With 101 rows, index 99
            // gives (100-99)/100 = 0.01, index 0 gives 1 and index 100 gives 0.
            float target = (RowCount - 1 - index) / (float)(RowCount - 1);
            Scrollbar scrollbar = GameObject.Find("RankingList").GetComponentInChildren<Scrollbar>();
            while (Mathf.Abs(scrollbar.value - target) > 0.001f)
            {
                // Each step is capped at 0.5/RowCount (about 0.005 for 101 rows), about half a
                // row. From 0 to 0.01 that takes three sets: 0.005, 0.0099, then 0.01.
                float step = Mathf.Clamp(target - scrollbar.value, -0.5f / RowCount, 0.5f / RowCount);
                // The number is written in the invariant culture so the command parser gets a dot
                // decimal whatever culture the Play set.
                play.Run("set RankingManager.scrollbar " + (scrollbar.value + step).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            play.Run("wait 0.5");
        }

        [Fact]
        public void TheListShowsEveryPlayerAndTheChosenRowDrivesTheBarsGlobeAndModel()
        {
            var play = Ranking();
            // Player at rank 0, so the top row is aiPara[99] and row r above the player shows
            // aiPara[99-r].
            Assert.Equal(101, RowCount);
            Assert.Equal(("1st", EnemyAI.aiPara[99].nameENG, "Flag" + EnemyAI.aiPara[99].country), (Row(0).rank, Row(0).name, Row(0).flag));
            // No user name has been entered yet, so the player's row has an empty name and the
            // Japan flag, and it starts chosen.
            Assert.Equal(("101st", "", "FlagJapan", false, true), (Row(100).rank, Row(100).name, Row(100).flag, Row(100).locked, Row(100).chosen));
            Assert.False(Row(99).locked);
            Assert.True(Row(98).locked);
            // The badge's rank is 101 minus UnLockNumber[1], and its row index is one less than
            // that rank.
            int badge = 101 - RacketData.UnLockNumber[1];
            Assert.True(Row(badge - 1).badge);

            // The row above: its bars, its country, its racket.
            ScrollTo(play, 99);
            // Row 99 is the last opponent below the top, aiPara[0], the one just above the player.
            AIParameter lu = EnemyAI.aiPara[0];
            Assert.True(Row(99).chosen);
            // The bar fill is power over PowerMaxRank, compared to three decimal places.
            Assert.Equal(lu.power / RacketData.PowerMaxRank, GameObject.Find("powerBar").GetComponent<Image>().fillAmount, 3);
            // Both sides are folded by Angle, so a country giving -200 matches a reading of 160:
            // ((-200 % 360) + 540) % 360 - 180 = 160.
            Assert.Equal(Angle(-20f * (int)lu.country), Angle(GameObject.Find("Globe").transform.eulerAngles.y), 1);
            Assert.NotNull(GameObject.Find("RacketModel" + lu.racketNumber + "(Clone)"));
            // A locked row: question marks and a black model.
            ScrollTo(play, 98);
            // Only the row right above the player is open, so row 98 shows question marks, an
            // empty bar and a black model.
            Assert.True(Play.Shown("QuestionMark"));
            Assert.Equal(0f, GameObject.Find("powerBar").GetComponent<Image>().fillAmount);
            Assert.Equal(Color.black.r, GameObject.Find("RacketModelCheck").GetComponentInChildren<MeshRenderer>().material.color.r);
        }

        [Fact]
        public void BattleAgainstTheRowAboveAndAWinMovesThePlayerUp()
        {
            // Debug mode is turned on before the ranking opens; the battle is then started against
            // the row above.
            var play = Ranking(debug: true);
            ScrollTo(play, 99);
            play.Run("call RankingManager.BattleStart", "wait 1.2");
            Assert.Equal("Game", SceneManager.GetActiveScene().name);
            Assert.Equal(" : " + EnemyAI.aiPara[0].nameENG, MatchTests.TextOf("Name"));
            // Starting the battle adds one to the ranking play count.
            Assert.Equal(1, SaveData.RankingPlayCount);
            play.Run("call PointManager.Win", "wait 1", "call PlayGameController.RankingButton", "wait 1.5");
            // After the win the player takes rank 100 and stays chosen, and the beaten opponent
            // moves down to the bottom row.
            Assert.Equal(("100th", true), (Row(99).rank, Row(99).chosen));
            Assert.Equal(EnemyAI.aiPara[0].nameENG, Row(100).name);
        }

        [Fact]
        public void TheExplanationShowsOnceAndTheNameAndCountryAreKept()
        {
            var play = Ranking();
            Assert.True(Play.Shown("RankingTutorialDialog"));
            // The taps and sets fill the name and country dialog; a scrollbar of 0.5 lands on the
            // country saved as 11 below.
            play.Run("tap 890 1760", "set UserDataSetting.playerNameInput Taro", "set UserDataSetting.scrollbar 0.5", "tap 540 1160", "tap 390 660");
            Assert.False(Play.Shown("UserSettingDialog"));
            Assert.Equal(("Taro", 11, 1), (SaveData.UserName, SaveData.CountrySelect, SaveData.UserDataSet));
            // Restart resets the statics but keeps the same data folder, so the saved name,
            // country and dialog flag must come back from storage.
            play.Restart();
            play.Run("call TitleManager.RankingButton", "wait 1.2");
            Assert.False(Play.Shown("RankingTutorialDialog"));
            // The flag sprite is named after the country enum value 11.
            Assert.Equal(("Taro", "Flag" + (AIParameter.Country)11), (Row(100).name, Row(100).flag));
            // With the data already set, the same tap no longer opens the settings dialog.
            play.Run("tap 890 1760");
            Assert.False(Play.Shown("UserSettingDialog"));
        }

        [Fact]
        public void TheRowsFollowThePlayersRanking()
        {
            // In the middle: the player's row in its place, the rows below all open, only the one just above.
            Ranking(50);
            // At rank 50 the rows above hold aiPara[99-r] and the rows below hold aiPara[100-r],
            // so row 49 is aiPara[50] and row 51 is aiPara[49].
            Assert.Equal(("51st", ""), (Row(50).rank, Row(50).name));
            Assert.Equal((EnemyAI.aiPara[50].nameENG, "50th", false), (Row(49).name, Row(49).rank, Row(49).locked));
            Assert.True(Row(48).locked);
            Assert.Equal((EnemyAI.aiPara[49].nameENG, "52nd", false), (Row(51).name, Row(51).rank, Row(51).locked));
            Assert.Equal(("101st", false), (Row(100).rank, Row(100).locked));
            // At the top: the player first, every other row open, no badge left to show.
            Ranking(100);
            Assert.Equal(("1st", ""), (Row(0).rank, Row(0).name));
            Assert.Equal((EnemyAI.aiPara[99].nameENG, false), (Row(1).name, Row(1).locked));
            // With the player first there is nothing above to unlock, so no row is locked and no
            // badge is shown.
            Assert.DoesNotContain(Enumerable.Range(0, 101), i => Row(i).locked || Row(i).badge);
        }

        /// <summary>The racket list scrolled a node a step to the racket given.</summary>
        static void RacketTo(Play play, int number)
        {
            Scrollbar scrollbar = GameObject.Find("RacketList").GetComponentInChildren<Scrollbar>();
            // Ten rackets fill the scrollbar from 1 (racket 0) to 0 (racket 9); racket 3 gives
            // 6/9, about 0.667. Each step is capped at 1/9, one node.
            float target = (9 - number) / 9f;
            while (Mathf.Abs(scrollbar.value - target) > 0.001f)
                play.Run("set RacketSelectManager.scrollbar " + (scrollbar.value + Mathf.Clamp(target - scrollbar.value, -1 / 9f, 1 / 9f)).ToString(System.Globalization.CultureInfo.InvariantCulture));
            play.Run("wait 0.2");
        }

        [Fact]
        public void RacketsShowTheirLockAndASelectedOneIsSavedAndShownOnTheTitle()
        {
            // An older version's save lists the rackets owned by their IDs; they are unlocked once.
            var play = new Play();
            // The saved list is written after the first start, so Restart is needed for the game
            // to read it.
            PlayerPrefs.SetString("PlayerRacketParameter", "{\"racketIDList\":[1," + RacketData.racketModlData[3].racketID + "]}");
            play.Restart();
            play.Run("call TitleManager.TutorialSkip", "call TitleManager.RacketSelectButton", "wait 1.2");
            Assert.NotNull(GameObject.Find("RacketModel0(Clone)"));
            var images = Object.FindObjectsOfType<RacketSelectParameter>().Select(n => n.racketImage).ToList();
            Assert.Equal(10, images.Count);
            // An open racket shows its image at full red; only indices 0 and 3 are expected open.
            Assert.Equal(new[] { 0, 3 }, Enumerable.Range(0, 10).Where(i => images[i].color.r == 1f));
            // The racket's world-rank condition is shown as 101 minus UnLockNumber[2].
            Assert.Equal((101 - RacketData.UnLockNumber[2]).ToString(), Object.FindObjectsOfType<RacketSelectParameter>()[2].worldOpenRankText.text);
            Assert.Equal(RacketData.UnLockNumberStage[2].ToString(), Object.FindObjectsOfType<RacketSelectParameter>()[2].stageOpenRackText.text);

            RacketTo(play, 2);
            // A locked racket hides its name, and Select only opens the refusal dialog, so the
            // saved choice stays 0.
            Assert.Equal("???????", MatchTests.TextOf("NameBlue"));
            play.Run("call RacketSelectManager.Select");
            Assert.True(Play.Shown("NonRacketSelectDialog"));
            play.Run("call RacketSelectManager.TitleButton", "wait 1.2");
            Assert.Equal(0, SaveData.PlayerSelectRacket);

            play.Run("call TitleManager.RacketSelectButton", "wait 1.2");
            RacketTo(play, 3);
            Assert.Equal(RacketData.racketModlData[3].nameEng, MatchTests.TextOf("NameBlue"));
            play.Run("call RacketSelectManager.Select");
            // Selecting an open racket saves both its list index and its racket ID.
            Assert.Equal((3, RacketData.racketModlData[3].racketID), (SaveData.PlayerSelectRacket, SaveData.UseRacket));
            play.Run("call RacketSelectManager.TitleButton", "wait 1.2");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
            Assert.NotNull(GameObject.Find("RacketModel3(Clone)"));

            // From the ranking, Back goes back there.
            play.Run("call TitleManager.RankingButton", "wait 1.2", "call RankingManager.RacketSelect", "wait 1.2", "call RacketSelectManager.TitleButton", "wait 1.2");
            // Back from a racket select opened from the ranking returns to the ranking, not the
            // title.
            Assert.Equal("Ranking", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheDebugScenesTurnTheGlobeAndTheCameraAndGoBack()
        {
            var play = new Play();
            // Debug mode reveals the debug buttons; the tap opens the racket-select test scene.
            play.Run("call TitleManager.TutorialSkip", "call TitleManager.DebugChenge", "tap 340 860", "wait 1.2");
            Assert.Equal("TestRacketSelect", SceneManager.GetActiveScene().name);
            Transform globe = GameObject.Find("Globe").transform;
            // The model, turned by its animation, eases back first.
            GameObject.Find("GlobeModel").transform.localRotation = Quaternion.Euler(0, 30f, 0);
            play.Run("tap 380 1460", "wait 1");
            Assert.Equal(-140f, Angle(globe.eulerAngles.y), 1);
            Assert.Equal(0f, Angle(GameObject.Find("GlobeModel").transform.localEulerAngles.y), 1);
            // The rotation button turns the globe back to 0.
            play.Run("call GlobeMotion.RotationButton", "wait 1");
            Assert.Equal(0f, Angle(globe.eulerAngles.y), 1);
            play.Run("tap 540 160", "wait 1.2", "tap 740 860", "wait 1.2");
            Assert.Equal("PlaneCheck", SceneManager.GetActiveScene().name);
            float before = GameObject.Find("CameraPivot").transform.eulerAngles.y;
            play.Run("wait 1");
            // At 60 frames a second the camera pivot turns about 20 degrees in one second.
            Assert.Equal(20f, GameObject.Find("CameraPivot").transform.eulerAngles.y - before, 1);
            Assert.StartsWith("FPS : 60", MatchTests.TextOf("FPS"));
            play.Run("tap 540 160", "wait 1.2");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
        }
    }
}
