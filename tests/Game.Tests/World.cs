/*
 * Gives each test a fresh game world. The constructor sets GAME_DATA_DIR to a new temp folder.
 * Helpers start a scene, run host commands and capture what the game prints. Dispose resets the
 * engine and deletes the folder. Parallel tests are turned off because the environment variable,
 * Console.Out and the engine are shared across the whole process.
 */
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh world for each test: its own data folder, then the scene where the job starts.</summary>
    public abstract class World : IDisposable
    {
        private readonly string _dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected World()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", _dataDir);
        }

        protected static void Load(string scene) => GameHost.Start(scene);

        protected static void Run(string command) => GameHost.Execute(command);

        protected static string Scene => SceneManager.GetActiveScene().name;

        /// <summary>What the game prints while the action runs.</summary>
        protected static string Output(Action action)
        {
            var old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                // Restoring in finally keeps a throwing action from leaving the console redirected
                // for later tests.
                Console.SetOut(old);
            }
            // Dropping carriage returns lets expected text match on either line-ending convention.
            return output.ToString().Replace("\r", "");
        }

        /// <summary>What the game prints while the commands run.</summary>
        protected static string Output(params string[] commands) => Output(() => Array.ForEach(commands, Run));

        /// <summary>
        /// First throws when no active object has the name; the result is null when that object
        /// lacks a T.
        /// </summary>
        protected static T Find<T>(string name) where T : Component
            => Engine.ActiveObjects().First(g => g.name == name).GetComponent<T>();

        public void Dispose()
        {
            Engine.Reset();
            // The Exists check covers a test that never created the folder.
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }
    }
}
