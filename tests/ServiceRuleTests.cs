/*
 * Checks the title's life recovery, login bonus and language rules by setting SaveData fields
 * directly and calling the game's static checks or restarting the game. A new Play at the start of
 * each test resets the statics and gives a fresh data folder.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>The rules the title's services rest on.</summary>
    public class ServiceRuleTests
    {
        [Fact]
        public void LifeRecoveryCountsWholeIntervalsAndKeepsTheRest()
        {
            new Play();
            int interval = ServerSave.LifeRecoveryTime;

            // Away long enough for all: full, and no countdown.
            SaveData.LifeCount = 1;
            // Four intervals away is more than enough to fill from 1, so the count reaches LifeMax
            // and the countdown is 0.
            SaveData.LifeMoveTime = DateTime.Now.AddSeconds(-interval * 4).ToString();
            LifeManager.AwakeLifeCheck();
            Assert.Equal((ServerSave.LifeMax, 0f), (SaveData.LifeCount, SaveData.LifeCounter));

            // Two and a third intervals: two lives; the clock moves on by two intervals only.
            DateTime away = DateTime.Now.AddSeconds(-interval * 7 / 3);
            // With an interval of 300, 300*7/3 = 700 seconds: two whole intervals give two lives,
            // and the remaining 100 seconds leave 200 to count down.
            SaveData.LifeCount = 1;
            SaveData.LifeMoveTime = away.ToString();
            LifeManager.AwakeLifeCheck();
            Assert.Equal(3, SaveData.LifeCount);
            // The saved time moves on by whole intervals only, so the leftover 100 seconds still
            // count toward the next life.
            Assert.Equal(away.AddSeconds(interval * 2).ToString(), SaveData.LifeMoveTime);
            // The lower bound allows up to two seconds to have passed while the test ran.
            Assert.InRange(SaveData.LifeCounter, interval * 2 / 3f - 2, interval * 2 / 3f);

            // A countdown under way is not started again by the next life used.
            LifeManager.UseLife();
            Assert.InRange(SaveData.LifeCounter, interval * 2 / 3f - 2, interval * 2 / 3f);
            SaveData.LifeCount = ServerSave.LifeMax;
            Assert.Equal("", LifeManager.RecoveryTimeCheck());
        }

        [Fact]
        public void LoginDaysRunOneToSevenAndTheCalendarMarksThePastDays()
        {
            var play = new Play();
            // The tutorial is marked as done so the restart reaches the login bonus.
            SaveData.TutorialPlay = 1;
            SaveData.ContinuousLogin = 3;
            SaveData.ContinuousLoginSub = 3;
            play.Restart();
            // The restart counts a new login day: day 3 becomes day 4 and pays 5 coins.
            Assert.Equal(4, SaveData.ContinuousLoginSub);
            Assert.Equal(5, SaveData.CoinCount);
            var days = UnityEngine.Object.FindObjectsOfType<LoginBonusIcon>();
            // Past days show their mark and the rest show coins, three against four.
            Assert.Equal(new[] { true, true, true, false, false, false, false }, days.Select(d => d.object3.activeSelf));
            Assert.Equal(new[] { false, false, false, true, true, true, true }, days.Select(d => d.coinParent.activeSelf));

            // The seventh day is followed by the first again.
            play = new Play();
            SaveData.TutorialPlay = 1;
            SaveData.ContinuousLogin = 7;
            SaveData.ContinuousLoginSub = 7;
            play.Restart();
            // After day 7 the total count goes on to 8 while the week day wraps back to 1.
            Assert.Equal((8, 1, 5), (SaveData.ContinuousLogin, SaveData.ContinuousLoginSub, SaveData.CoinCount));
        }

        [Fact]
        public void TheDeviceLanguageDecidesUntilTheLanguageIsChosen()
        {
            // Japanese devices get Japanese; French, as an unsupported language, gets English.
            new Play("ja-JP");
            Assert.Equal(Language.LANGUAGE.Japanese, Language.NowLanguage);
            new Play("fr-FR");
            Assert.Equal(Language.LANGUAGE.English, Language.NowLanguage);
            CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
            // A saved language key wins over the device culture.
            SaveData.LanguageKey = 1;
            Language.SetLanguage();
            Assert.Equal(Language.LANGUAGE.English, Language.NowLanguage);
            Assert.Equal("sets", Localization.GetText("119"));
        }
    }
}
