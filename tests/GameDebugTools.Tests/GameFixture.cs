/*
 * Builds one Game hosting the three debug components, with a TestHost standing in as the command
 * host, and steps it once so that they start up. The host takes each command the components
 * register, keyed by name, and Run dispatches a typed line to it, recording every echo so that
 * tests can assert on the text. xUnit creates the fixture once for the "Game" collection and
 * disposes the Game at its end.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using PerformanceMeasuring.GameDebugTools;
using Xunit;

namespace GameDebugTools.Tests
{
    /// <summary>
    /// The one Game of the test process (a second one crashes MonoGame), hosting the debug tools
    /// with a host that records echoes. Stepped once, so every component is initialized.
    /// </summary>
    public sealed class GameFixture : System.IDisposable
    {
        public readonly Game Game = new Game();
        public readonly TestHost Host = new TestHost();
        public readonly DebugManager DebugManager;
        public readonly OutputWindow OutputWindow;
        public readonly Properties Properties;

        public GameFixture()
        {
            // The GraphicsDeviceManager adds itself to the Game, so no reference is kept; without
            // it there is no graphics device for the font and white texture.
            new GraphicsDeviceManager(Game);
            Game.Content.RootDirectory = "Content";
            // The host is registered before the frame runs, so the components can find it as a
            // service while starting up.
            Game.Services.AddService(typeof(IDebugCommandHost), Host);
            Game.Components.Add(DebugManager = new DebugManager(Game));
            Game.Components.Add(OutputWindow = new OutputWindow(Game));
            Game.Components.Add(Properties = new Properties(Game));
            Game.RunOneFrame();
        }

        public void Dispose() => Game.Dispose();
    }

    /// <summary>
    /// The name must match the [Collection("Game")] attribute on the test classes for them to share
    /// this fixture.
    /// </summary>
    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    public class TestHost : IDebugCommandHost
    {
        /// <summary>
        /// Keyed by the exact command word; registering the same name again replaces its callback.
        /// </summary>
        readonly Dictionary<string, DebugCommandExecute> _commands = new Dictionary<string, DebugCommandExecute>();
        public readonly List<string> Echoes = new List<string>();

        /// <summary>Runs a typed line: the first word is the command, the rest its arguments.</summary>
        public void Run(string line)
        {
            string[] words = line.Split(' ');
            // Splits on single spaces, so "output on OFF" calls "output" with arguments on and
            // OFF; an unregistered first word throws KeyNotFoundException.
            _commands[words[0]](this, words[0], words.Skip(1).ToList());
        }

        public void RegisterCommand(string command, string description, DebugCommandExecute callback) => _commands[command] = callback;
        public void UnregisterCommand(string command) => _commands.Remove(command);
        public void Echo(string text) => Echoes.Add(text);
        /// <summary>
        /// Warnings, errors and typed messages are recorded just like plain echoes, so tests cannot
        /// tell them apart.
        /// </summary>
        public void EchoWarning(string text) => Echoes.Add(text);
        public void EchoError(string text) => Echoes.Add(text);
        public void Echo(DebugCommandMessage messageType, string text) => Echoes.Add(text);
        public void RegisterEchoListner(IDebugEchoListner listner) { }
        public void UnregisterEchoListner(IDebugEchoListner listner) { }
        public void PushExecutioner(IDebugCommandExecutioner executioner) { }
        public void PopExecutioner() { }
        /// <summary>
        /// Commands run by the components go through the same dispatch as lines typed by the tests.
        /// </summary>
        public void ExecuteCommand(string command) => Run(command);
    }
}
