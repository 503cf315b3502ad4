using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// A fresh engine and a fresh persistent data folder for each test; the engine's state is
    /// static, so the tests run one at a time.
    /// </summary>
    public abstract class World : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected World()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", this.DataPath);
            Engine.Echo = false;
            Engine.Reset();
        }

        public void Dispose()
        {
            Engine.Reset();
            if (Directory.Exists(this.DataPath))
            {
                Directory.Delete(this.DataPath, true);
            }
        }
    }
}
