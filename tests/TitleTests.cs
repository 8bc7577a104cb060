/*
 * Drives the game from its start through the title screen with a Play session: text commands such
 * as call, tap, key, wait, pause and resume go in, and the test reads back the active scene, UI
 * texts, shown dialogs, SaveData and the requests recorded by JALNEDOR.Server. Play.Restart sits
 * between steps to show what saved data carries into a new start, such as the chosen language,
 * lives, the tutorial and login-bonus flags and the grip position. Several tests prime SaveData
 * before a restart, for example setting AppRateCount to ServerSave.RateDialogShowCount so that the
 * rate prompt is due on the next start.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The start, the title screen and the services every mode uses.</summary>
    public class TitleTests
    {
        /// <summary>
        /// Reads the first Text on the named object or under it, so a button's label is found
        /// through its child.
        /// </summary>
        static string TextOf(string name) { return GameObject.Find(name).GetComponentInChildren<Text>().text; }

        [Fact]
        public void StartGoesToTheTitleInTheDeviceLanguageAndAsksANewPlayerForTheTutorialOnce()
        {
            // The culture name given here makes the first start pick Japanese, which the button
            // label below checks.
            var play = new Play("ja-JP");
            Assert.Equal("Title", SceneManager.GetActiveScene().name);
            Assert.Equal("ワールドツアー", TextOf("WorldTourButton"));
            // An id is generated on the very first start, before the player does anything.
            Assert.False(string.IsNullOrEmpty(SaveData.GenerateId));
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.loop && a.clip.name == "BGM_Title");
            // A new player gets the tutorial offer. After TutorialSkip and a restart it is gone,
            // so the skip is saved.
            Assert.True(Play.Shown("TutorialDialog"));
            play.Run("call TitleManager.TutorialSkip");
            play.Restart();
            Assert.False(Play.Shown("TutorialDialog"));
        }

        [Fact]
        public void EachModeButtonFadesToItsSceneAndEscapeTogglesTheExitDialog()
        {
            var play = new Play();
            play.Run("key Escape");
            Assert.True(Play.Shown("ExitDialog"));
            play.Run("key Escape");
            Assert.False(Play.Shown("ExitDialog"));
            // Each title button paired with the scene its fade should end in. TutorialMove leads
            // to Training, not to a scene of its own name.
            var buttons = new[] { ("GameButton", SceneName.Game), ("StageSelectButton", SceneName.StageSelect), ("RankingButton", SceneName.Ranking),
                ("TrainingButton", SceneName.TrainingSelect), ("ChallengeSelectButton", SceneName.ChallengeSelect),
                ("RacketSelectButton", SceneName.RacketSelect), ("LevelSelectButton", SceneName.LevelSelect), ("TutorialMove", SceneName.Training) };
            foreach (var (button, scene) in buttons)
            {
                // A restart brings every pass back to the title, because the previous pass left it
                // for another scene.
                play.Restart();
                // The fade takes the taps: the settings button under it does not open.
                play.Run("call TitleManager." + button, "wait 0.2", "tap 90 60");
                // After 0.2 s the fade is still running, so the scene has not changed yet. One
                // more second completes it.
                Assert.Equal("Title", SceneManager.GetActiveScene().name);
                Assert.False(Play.Shown("SettingDialog"));
                play.Run("wait 1");
                Assert.Equal(scene.ToString(), SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void LanguageChoiceSwitchesTheTextsAndHoldsAfterARestart()
        {
            var play = new Play("ja-JP");
            // Index 1 selects English and index 0 Japanese. Both the scene's labels and
            // Localization.GetText lookups switch together.
            play.Run("call TitleManager.LanguageChenge 1");
            Assert.Equal("World Tour", TextOf("WorldTourButton"));
            Assert.Equal("Stage", TextOf("StageButton"));
            Assert.Equal("points", Localization.GetText("156"));
            // The choice survives a restart, so it is saved and not only applied to the live
            // scene.
            play.Restart();
            Assert.Equal("World Tour", TextOf("WorldTourButton"));
            play.Run("call TitleManager.LanguageChenge 0");
            Assert.Equal("ステージ", TextOf("StageButton"));
            Assert.Equal("ポイント", Localization.GetText("156"));
        }

        [Fact]
        public void LivesAreUsedAndComeBackWhileRunningAndForTimeAway()
        {
            var play = new Play();
            // Five lives go in one call. The next call fails with none left, and the timer then
            // shows five minutes to the next life.
            Assert.Contains("UseLife -> True", play.Run("call LifeManager.UseLife 5"));
            Assert.Contains("UseLife -> False", play.Run("call LifeManager.UseLife"));
            Assert.Equal(0, SaveData.LifeCount);
            Assert.Contains("RecoveryTimeCheck -> 05:00", play.Run("call LifeManager.RecoveryTimeCheck"));
            // A 300 s wait matches the 05:00 shown above and returns exactly one life.
            play.Run("wait 300");
            Assert.Equal(1, SaveData.LifeCount);

            // 700 s away: two lives, and 100 s already counted toward the third.
            SaveData.LifeMoveTime = DateTime.Now.AddSeconds(-700).ToString();
            // Pause and resume make the game count the time since LifeMoveTime. 700 s at 300 s a
            // life gives 2 lives (1 + 2 = 3) with 100 s spent toward the next, leaving 200 s,
            // shown as 03:20. Only the prefix "03:2" is matched because the clock moves between
            // the steps.
            play.Run("pause", "resume");
            Assert.Equal(3, SaveData.LifeCount);
            Assert.Contains("RecoveryTimeCheck -> 03:2", play.Run("call LifeManager.RecoveryTimeCheck"));
            play.Restart();
            Assert.Equal(3, SaveData.LifeCount);
            Assert.Equal("3", TextOf("Life"));
        }

        [Fact]
        public void TheFirstStartOfADayGivesTheLoginBonusOnce()
        {
            var play = new Play();
            play.Run("call TitleManager.TutorialSkip");
            // Setting the count to the show threshold makes the rate prompt due on the next start,
            // so both dialogs open together.
            SaveData.AppRateCount = ServerSave.RateDialogShowCount;
            play.Restart();
            Assert.True(Play.Shown("LoginBonusDialog"));
            // The dialog covers the rate prompt opened under it: a tap on its Never reaches the dialog.
            play.Run("wait 0.5", "tap 790 760");
            Assert.True(Play.Shown("RateDialog"));
            // AppRateFlg stays 0, which shows the tap at the Never spot was taken by the login
            // dialog on top.
            Assert.Equal(0, SaveData.AppRateFlg);
            Assert.Equal(5, SaveData.CoinCount);
            Assert.Equal("+5", TextOf("CoinGetNumText"));
            // The calendar has one child besides its seven day entries, hence the minus one.
            Assert.Equal(7, GameObject.Find("Calendar").transform.childCount - 1);
            Assert.Contains(JALNEDOR.Server.Records(), r => r["call"].GetString() == "LoginGetSend");
            // A second start on the same day shows no bonus, and the coin count stays at 5.
            play.Restart();
            Assert.False(Play.Shown("LoginBonusDialog"));
            Assert.Equal(5, SaveData.CoinCount);
        }

        [Fact]
        public void TheRatePromptShowsByTheCountsAndRemembersTheAnswer()
        {
            var play = new Play();
            SaveData.AppRateCount = ServerSave.RateDialogShowCount;
            play.Restart();
            play.Run("wait 0.5");
            Assert.True(Play.Shown("RateDialog"));
            // Later closes the prompt, and the next start does not show it.
            play.Run("call RateDialogTitle.LaterButton");
            Assert.False(Play.Shown("RateDialog"));
            play.Restart();
            play.Run("wait 0.5");
            Assert.False(Play.Shown("RateDialog"));

            // The count is primed again so the prompt reopens. Never is answered, and the start
            // after that shows nothing.
            SaveData.AppRateCount = ServerSave.RateDialogShowCount;
            play.Restart();
            play.Run("wait 0.5", "call RateDialogTitle.NeverButton");
            play.Restart();
            play.Run("wait 0.5");
            Assert.False(Play.Shown("RateDialog"));
        }

        [Fact]
        public void GripSlidersSaveThePositionAndShowItOnReopening()
        {
            var play = new Play();
            // Tap 90 60 opens the settings. The slider values are set directly and then saved.
            play.Run("tap 90 60", "set RacketModelPosSet.posXSlider 8", "set RacketModelPosSet.posYSlider 2", "call RacketModelPosSet.SaveModelPos");
            // The slider values are stored as converted positions: X 8 is stored as 0.08 and Y 2
            // as 0.112. The last argument is the number of decimal places compared.
            Assert.Equal(0.08f, SaveData.RacketGripPosX, 4);
            Assert.Equal(0.112f, SaveData.RacketGripPosY, 4);
            play.Restart();
            play.Run("tap 90 60");
            // On reopening, the saved positions are turned back into the slider values 8 and 2.
            Assert.Equal(8f, GameObject.Find("PosXSlider").GetComponent<Slider>().value, 3);
            Assert.Equal(2f, GameObject.Find("PosYSlider").GetComponent<Slider>().value, 3);
        }

        [Fact]
        public void DebugPanelChangesTheSavedData()
        {
            var play = new Play();
            // DebugChenge toggles the panel: the first call shows DebugUI and the second hides it
            // again.
            play.Run("call TitleManager.DebugChenge");
            Assert.True(Play.Shown("DebugUI"));
            play.Run("call TitleManager.DebugChenge");
            string id = SaveData.GenerateId;
            play.Run("call TitleManager.CoinAdd", "call TitleManager.PointAdd", "call TitleManager.LifeNon");
            // The tuple compares coins, points and lives in one assertion.
            Assert.Equal((1000, 1000, 0), (SaveData.CoinCount, SaveData.PointCount, SaveData.LifeCount));
            play.Run("call TitleManager.LifeAdd", "call TitleManager.AllRacketOpen", "call TitleManager.RankingTop");
            Assert.Equal(1, SaveData.LifeCount);
            Assert.All(RacketData.racketModlData, r => Assert.Equal(1, SaveData.RacketOpenLoad(r.racketID)));
            // RankingTop puts the player's ranking number at the count of EnemyAI.aiPara entries.
            Assert.Equal(EnemyAI.aiPara.Count, SaveData.PlayerRankingNumber);
            SaveData.PlayerSelectRacket = 3;
            // A racket parameter list is written straight into PlayerPrefs so that RacketDelete
            // has something to remove.
            PlayerPrefs.SetString("PlayerRacketParameter", "{\"racketIDList\":[1,2]}");
            play.Run("call TitleManager.CurrencyReset", "call TitleManager.RacketDelete");
            Assert.Equal((0, 0, 0), (SaveData.CoinCount, SaveData.PointCount, SaveData.PlayerSelectRacket));
            Assert.Null(SaveData.PlayerRacketParameterLoad());
            // AllReset keeps the generated id, refills lives to LifeMax and locks every racket but
            // the first, as the two RacketOpenLoad checks show.
            play.Run("call TitleManager.AllReset");
            Assert.Equal(id, SaveData.GenerateId);
            Assert.Equal(ServerSave.LifeMax, SaveData.LifeCount);
            Assert.Equal(0, SaveData.RacketOpenLoad(RacketData.racketModlData[1].racketID));
            Assert.Equal(1, SaveData.RacketOpenLoad(RacketData.racketModlData[0].racketID));
        }

        [Fact]
        public void TapjoyIsInstalledAndToldOfSceneChanges()
        {
            var play = new Play();
            Assert.Equal("Title", UnityDependency.GetActiveScene().name);
            Assert.Equal(1, UnityDependency.sceneCount());
            // Console output is captured to read the Tapjoy messages. The finally restores the
            // real writer even if Run throws, so later tests do not write into this StringWriter.
            TextWriter console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            // 1.2 s covers the fade to Ranking, so both the unload and the load messages are
            // logged.
            try { play.Run("call TitleManager.RankingButton", "wait 1.2"); }
            finally { Console.SetOut(console); }
            Assert.Contains("Tapjoy: scene unloaded Title", log.ToString());
            Assert.Contains("Tapjoy: scene loaded Ranking", log.ToString());
            Assert.Equal("Ranking", UnityDependency.GetActiveScene().name);
        }
    }
}
