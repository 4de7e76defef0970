/*
 * Gives each xUnit test a fresh engine and resets the game's static flags before and after the
 * test, with data read from the source folder and saved data written to a private temp folder.
 * Tests then drive scenes through short static helpers that load a scene, advance frames, run
 * commands and check the engine log. All of this is shared static state, so parallel runs are
 * switched off.
 */
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Every test starts from an empty engine, fresh saved data and the game's static state as on a
    /// new start; scenes are the player's own builders.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        static readonly string source = Program.SourceFolder();
        /// <summary>
        /// A new GUID per instance gives every test its own folder.
        /// </summary>
        protected readonly string temp = Path.Combine(Path.GetTempPath(), "standin-tests", Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs once, before the first test, so scene builders are registered once.
        /// </summary>
        static TestBase() { Program.RegisterScenes(); }

        protected TestBase()
        {
            Engine.Reset();
            Directory.CreateDirectory(temp);
            Application.dataPath = source;
            Application.persistentDataPath = temp;
            StaticPlayerPrefs.isRemoveAds = false;
            StaticPlayerPrefs.completeLevelNumber = 0;
            StaticPlayerPrefs.interstitialAdTemp = 0;
            StaticPlayerPrefs.lvPlayedNumber = 0;
            Z_WuDiTest.isWuDi = false;
            UnityEngine.Purchasing.Store.answerPaid = false;
            GoogleRank.reportedScore = 0;
        }

        public void Dispose()
        {
            Engine.Reset();
            // An IOException here is ignored, so cleanup never fails a test.
            try { Directory.Delete(temp, true); } catch (IOException) { }
        }

        protected static void Load(string scene) { Engine.LoadScene(scene); }
        protected static void Frames(int n) { Commands.Frames(n); }
        /// <summary>
        /// Assumes 60 frames per second and rounds, so 0.5 seconds gives 30 frames.
        /// </summary>
        protected static void Seconds(float s) { Commands.Frames((int)Math.Round(s * 60)); }
        protected static void Run(params string[] lines) { foreach (string l in lines) Commands.Run(l); }
        protected static GameObject Obj(string path) { return Commands.Find(path); }
        protected static T Get<T>(string path) { return Obj(path).GetComponent<T>(); }
        protected static bool Active(string path) { return Obj(path).activeInHierarchy; }
        protected static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }
        /// <summary>
        /// Fails on any log line starting with "Exception" or "Error".
        /// </summary>
        protected static void NoErrors() { Assert.DoesNotContain(Engine.log, l => l.StartsWith("Exception") || l.StartsWith("Error")); }
    }
}
