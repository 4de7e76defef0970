// The console stand-in of the Unity player: points Application.dataPath at src/, registers the
// scene builders, starts at the scene named on the command line (default Loading) and reads one
// command a line until quit, the end of input or Application.Quit.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static void RegisterScenes()
        {
            GameScenes.Register();
            EndlessScene.Register();
            ExampleScene.Register();
        }

        /// <summary>The src/ folder of the checkout that holds this program.</summary>
        public static string SourceFolder()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "src", "Assembly-CSharp.csproj"))) return Path.Combine(d.FullName, "src");
            return Path.Combine(Directory.GetCurrentDirectory(), "src");
        }

        public static int Main(string[] args)
        {
            Application.dataPath = SourceFolder();
            RegisterScenes();
            string scene = args.Length > 0 ? args[0] : "Loading";
            if (!Engine.HasScene(scene))
            {
                Console.WriteLine("Unknown scene: " + scene);
                return 1;
            }
            Engine.LoadScene(scene);
            string line;
            while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
                if (!Commands.Run(line)) break;
            return 0;
        }
    }
}
