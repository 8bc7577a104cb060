using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
        static Dictionary<FieldInfo, object> statics;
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
            FreshStatics();
            host.Start();
            Run("wait 0.1");
        }

        /// <summary>The game's static fields as a new process has them.</summary>
        static void FreshStatics()
        {
            var fields = typeof(SaveData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            if (statics == null) statics = fields.ToDictionary(f => f, f => f.GetValue(null));
            foreach (var field in statics) field.Key.SetValue(null, field.Value);
        }

        /// <summary>Runs frames until the condition holds, for at most the seconds given; whether it held.</summary>
        public static bool Until(Func<bool> condition, float seconds)
        {
            for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
            return condition();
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
