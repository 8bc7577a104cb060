/*
 * Builds a small Judge scene in code, registers it under a name, loads it through Play and checks
 * Judge.JudgeAnim. The five labels start hidden and are wired into Judge's fields by name.
 * JudgeAnim with Net shows netUI alone, and after 1.1, just past a second, the panel is hidden.
 */
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
    public class EngineTests
    {
        /// <summary>A judge panel with its four calls, hidden, as the Game scene holds it.</summary>
        static void JudgeScene()
        {
            GameObject canvas = Build.Canvas();
            GameObject panel = Build.UI("Judge", canvas.transform, components: typeof(Judge));
            var judge = panel.GetComponent<Judge>();
            foreach (string call in new[] { "outUI", "netUI", "twoBoundsUI", "letUI", "deuse" })
            {
                GameObject ui = Build.Label(call, panel.transform, call).gameObject;
                ui.SetActive(false);
                Build.Set(judge, call, ui);
            }
        }

        [Fact]
        public void JudgeShowsTheCallForASecondThenHidesThePanel()
        {
            var play = new Play();
            SceneManager.Register("JudgeTest", JudgeScene);
            play.Run("scene JudgeTest", "call Judge.JudgeAnim Net");
            Assert.True(Play.Shown("netUI"));
            Assert.False(Play.Shown("outUI"));
            play.Run("wait 1.1");
            Assert.False(Play.Shown("Judge"));
        }
    }
}
