using System;
using UnityEngine.SceneManagement;

namespace GameHost
{
    /// <summary>Starts the game at the scene "Main", then plays the commands read from standard input.</summary>
    public static class Program
    {
        public static int Main()
        {
            Scenes.RegisterAll();
            var host = new Host(Console.Out);
            host.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!host.Run(line)) return 0;
            }
            UnityEngine.Engine.Quit();
            return 0;
        }
    }
}
