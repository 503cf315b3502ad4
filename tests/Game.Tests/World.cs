using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test runs as a fresh start of the game: in a new load context of the game's
    /// assemblies (so the facades' static state is new, as in a new process), with a fresh
    /// persistent data folder. A test begins with <c>if (this.Isolated()) return;</c>, which runs
    /// it again in such a context; <see cref="Restart"/> runs another method of the test as the
    /// next start of the game over the same data.
    /// </summary>
    public abstract class World : IDisposable
    {
        private static readonly bool InGame = AssemblyLoadContext.GetLoadContext(typeof(World).Assembly) != AssemblyLoadContext.Default;

        private bool isolated;

        protected World()
        {
            if (InGame)
            {
                Engine.Echo = false;
                Engine.Reset();
            }
        }

        protected static string DataPath
        {
            get { return Environment.GetEnvironmentVariable("GAME_DATA_PATH"); }
        }

        /// <summary>
        /// Outside the game's context: runs the calling test in a new one over a new data folder
        /// and returns true; inside it, returns false and the test goes on.
        /// </summary>
        protected bool Isolated([CallerMemberName] string test = null)
        {
            if (InGame)
            {
                return false;
            }

            this.isolated = true;
            string path = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", path);
            try
            {
                this.Restart(test);
            }
            finally
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }

            return true;
        }

        /// <summary>Runs a method of this test as a new start of the game over the same data.</summary>
        protected void Restart(string method)
        {
            GameContext context = new GameContext();
            try
            {
                Type type = context.LoadFromAssemblyPath(typeof(World).Assembly.Location).GetType(this.GetType().FullName);
                object instance = Activator.CreateInstance(type);
                try
                {
                    type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(instance, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                finally
                {
                    ((IDisposable)instance).Dispose();
                }
            }
            finally
            {
                context.Unload();
            }
        }

        public void Dispose()
        {
            if (InGame)
            {
                Engine.Reset();
            }
            else if (!this.isolated)
            {
                throw new InvalidOperationException("A test begins with: if (this.Isolated()) return;");
            }
        }

        /// <summary>The game's own assemblies, loaded afresh; everything else is shared.</summary>
        private sealed class GameContext : AssemblyLoadContext
        {
            public GameContext() : base(true)
            {
            }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                bool own = name.Name == "Game" || name.Name == "Stubs" || name.Name == "Start" || name.Name == "Game.Tests";
                return own && File.Exists(path) ? this.LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
