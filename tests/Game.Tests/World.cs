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

        protected static T Find<T>(string name) where T : Component
            => Engine.ActiveObjects().First(g => g.name == name).GetComponent<T>();

        public void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(_dataDir)) Directory.Delete(_dataDir, true);
        }
    }
}
