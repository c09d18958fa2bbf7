using System;
using Microsoft.Xna.Framework;
using PerformanceMeasuring.GameDebugTools;

namespace DebugTools
{
    /// <summary>
    /// Hosts the debug tools. Type a command and press Enter: output on|off|cls|--help, or
    /// Properties on|off|--help. A line is echoed each second and the counters change each frame.
    /// </summary>
    public class DebugToolsGame : Game
    {
        OutputWindow _outputWindow;
        Properties _properties;
        int _seconds;
        TimeSpan _nextEcho = TimeSpan.FromSeconds(1);

        public DebugToolsGame()
        {
            new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 1280, PreferredBackBufferHeight = 720 };
            Content.RootDirectory = "Content";
            Window.Title = "DebugTools";

            // DebugManager first: the others look it up when they are initialized.
            Components.Add(new DebugManager(this));
            Components.Add(new CommandHost(this));
            // 16 lines keep the output box clear of the counters box, whose top is mid-screen.
            Components.Add(_outputWindow = new OutputWindow(this) { MaxLineCount = 16 });
            Components.Add(_properties = new Properties(this));
        }

        protected override void Update(GameTime gameTime)
        {
            if (gameTime.TotalGameTime >= _nextEcho)
            {
                _nextEcho += TimeSpan.FromSeconds(1);
                _seconds++;
                _outputWindow.Echo("Second " + _seconds);
            }

            _properties.Entities = _seconds;
            _properties.Particles = (int)gameTime.TotalGameTime.TotalMilliseconds % 1000;
            _properties.DrawRangeElements = Components.Count;
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            base.Draw(gameTime);
        }

        static void Main()
        {
            using (var game = new DebugToolsGame())
                game.Run();
        }
    }
}
