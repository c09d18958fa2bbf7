using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The game's own WebManager against the stand-in score server (stubs/ScoreServer), started
    /// here as a child process on a free loopback port and reached as the HTTP proxy.
    /// </summary>
    [Collection("Game")]
    public class OnlineTests : IDisposable
    {
        private readonly GameFixture _fixture;
        private readonly SumoGame _game;
        private Process _server;

        public OnlineTests(GameFixture fixture)
        {
            _fixture = fixture;
            _game = fixture.Game;
        }

        public void Dispose()
        {
            StopServer();
        }

        [Fact]
        public void CreateAndRetrieveProfile()
        {
            StartServer();
            // Names and passwords reach the server whole, spaces and '&' included.
            var profile = new PlayerProfile { Guid = Guid.NewGuid().ToString(), Name = "ann & bob " + Environment.TickCount % 100000, Password = "se&cret" };

            Call(() => _game.WebManager.CreateOnlineProfile(profile));
            Assert.True(_game.WebManager.LastResult);
            Assert.Equal(profile.Guid, _game.WebManager.LastResponse);

            Call(() => _game.WebManager.RetrieveOnlineProfile(profile.Name, "se&cret"));
            Assert.True(_game.WebManager.LastResult);
            Assert.Equal(profile.Guid + "|" + profile.Name, _game.WebManager.LastResponse);

            Call(() => _game.WebManager.RetrieveOnlineProfile(profile.Name, "wrong"));
            Assert.False(_game.WebManager.LastResult);
            Assert.Equal("wrong password", _game.WebManager.LastResponse);
        }

        [Fact]
        public void AddScoresAndReadTable()
        {
            StartServer();
            _game.EnvironmentSettings.GameOptions.MissionName = "pak" + Environment.TickCount % 100000;

            Call(() => _game.WebManager.AddOnlineScores(new ScoreItem { Name = "ann", Score = 300, Kills = 3, Deaths = 1, Key = "k" }));
            Assert.True(_game.WebManager.LastResult);
            Assert.Equal("1", _game.WebManager.LastResponse);

            // A time attack score sends its level and time as kills and deaths.
            Call(() => _game.WebManager.AddOnlineScores(new ScoreItemTimeAttack { Name = "bob", Score = 500, Level = 2, Time = 90, Key = "k" }));
            Assert.True(_game.WebManager.LastResult);
            Assert.Equal("1", _game.WebManager.LastResponse);

            Call(() => _game.WebManager.GetOnlineScores(_game.EnvironmentSettings.GameOptions.MissionName, 0));
            Assert.True(_game.WebManager.LastResult);
            Assert.Equal("0|1|2\n1|bob|500|2|90\n2|ann|300|3|1\n", _game.WebManager.LastResponse);
        }

        /// <summary>
        /// A server that never answers ends the call after OnlineTimeout of game time, and a
        /// server that is not there ends it with the connection's error.
        /// </summary>
        [Fact]
        public void TimeoutAndNoServer()
        {
            int port = StartServer("--no-answer");

            // The game steps at a fixed rate, catching up with the clock, so its timer follows real time.
            Stopwatch watch = Stopwatch.StartNew();
            _game.WebManager.RetrieveOnlineProfile("nobody", "none");
            while (_game.WebManager.Busy && watch.ElapsedMilliseconds < _game.EnvironmentSettings.OnlineTimeout + 5000)
                _fixture.Step();
            Assert.False(_game.WebManager.Busy);
            Assert.InRange(watch.ElapsedMilliseconds, _game.EnvironmentSettings.OnlineTimeout - 100, _game.EnvironmentSettings.OnlineTimeout + 5000);
            // The aborted request's own callback must not replace the timeout's message.
            Thread.Sleep(200);
            _fixture.Step();
            Assert.False(_game.WebManager.LastResult);
            Assert.Equal("the request timed out", _game.WebManager.LastResponse);

            StopServer();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            Call(() => _game.WebManager.RetrieveOnlineProfile("nobody", "none"));
            Assert.False(_game.WebManager.LastResult);
            Assert.NotEqual(string.Empty, _game.WebManager.LastResponse);
            Assert.NotEqual("the request timed out", _game.WebManager.LastResponse);
        }

        /// <summary>
        /// Starts a call and steps the game until it ends, at most a few seconds. The call is busy
        /// from its start.
        /// </summary>
        private void Call(Func<bool> call)
        {
            Assert.True(call());
            Assert.True(_game.WebManager.Busy);
            Stopwatch watch = Stopwatch.StartNew();
            while (_game.WebManager.Busy && watch.ElapsedMilliseconds < 5000)
            {
                _fixture.Step();
                Thread.Sleep(5);
            }
            Assert.False(_game.WebManager.Busy);
        }

        /// <summary>
        /// Starts the stand-in on a free port, waits until it listens, and makes it the proxy of
        /// the game's web requests.
        /// </summary>
        private int StartServer(string mode = "")
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var start = new ProcessStartInfo("dotnet", "ScoreServer.dll " + port + " " + mode) { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true, UseShellExecute = false };
            _server = Process.Start(start);
            string line = _server.StandardOutput.ReadLine();
            Assert.StartsWith("score server listening", line);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            return port;
        }

        private void StopServer()
        {
            if (_server == null)
                return;
            _server.Kill();
            _server.WaitForExit();
            _server.Dispose();
            _server = null;
        }
    }
}
