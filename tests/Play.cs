using System;
using System.IO;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>
    /// A player at the host: each test gets its own saved data, runs commands and reads what they print.
    /// </summary>
    public class Play
    {
        static bool registered;
        readonly StringWriter output = new StringWriter();
        readonly Host host;

        public Play()
        {
            string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
            if (!registered) Scenes.RegisterAll();
            registered = true;
            host = new Host(output);
            Engine.Errors.Clear();
        }

        /// <summary>Runs the commands, one a line, and gives what they printed.</summary>
        public string Run(params string[] commands)
        {
            output.GetStringBuilder().Clear();
            foreach (string c in commands) host.Run(c);
            return output.ToString();
        }
    }
}
