using System;
using System.Globalization;
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// A player at the host: each Play is a new install (its own saved data) started on a device
    /// of the language given; it runs commands and reads what they print.
    /// </summary>
    public class Play
    {
        static bool registered;
        readonly StringWriter output = new StringWriter();
        readonly Host host;

        public Play(string culture = "en-US")
        {
            Engine.Quit();
            string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            if (!registered) Scenes.RegisterAll();
            registered = true;
            Engine.Errors.Clear();
            host = new Host(output);
            Restart();
        }

        /// <summary>Quits the game and starts it again: Main, then the title.</summary>
        public void Restart()
        {
            Engine.Quit();
            host.Start();
            Run("wait 0.1");
        }

        /// <summary>Runs the commands, one a line, and gives what they printed; the game must throw nothing.</summary>
        public string Run(params string[] commands)
        {
            output.GetStringBuilder().Clear();
            foreach (string c in commands) host.Run(c);
            Assert.Empty(Engine.Errors);
            return output.ToString();
        }

        /// <summary>Whether an object of that name is shown.</summary>
        public static bool Shown(string name)
        {
            return GameObject.Find(name) != null;
        }
    }
}
