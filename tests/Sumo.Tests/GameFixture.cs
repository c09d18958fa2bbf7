using System;
using System.IO;
using Microsoft.Xna.Framework;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The one SumoGame of the test run, started as Program starts it (MonoGame allows one Game a
    /// process) and stepped a frame at a time. Its saves go to a fresh folder.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public SumoGame Game { get; private set; }

        public GameFixture()
        {
            Environment.SetEnvironmentVariable("SUMO_SAVE_DIR", Path.Combine(Path.GetTempPath(), "sumo-tests-" + Guid.NewGuid().ToString("N")));
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Game = new SumoGame();
            Game.RunOneFrame();
        }

        /// <summary>
        /// Runs the game for a number of frames.
        /// </summary>
        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
                Game.RunOneFrame();
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
