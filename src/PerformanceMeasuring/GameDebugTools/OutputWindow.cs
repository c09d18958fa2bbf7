/*
 * Draws a translucent panel of the most recently echoed text lines over the other components, and
 * lets the debug command host show, hide or clear it through the "output" command. The constructor
 * registers the instance as a game service. Initialize needs a DebugManager service, whose font,
 * sprite batch and white texture Draw later uses, and it sizes Bounds from the title-safe width
 * and MaxLineCount. Echo, ClearOutput and Draw all lock the same queue, so adding, clearing and
 * drawing lines never interleave.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;

namespace PerformanceMeasuring.GameDebugTools
{
    public class OutputWindow : DrawableGameComponent
    {
        DebugManager _debugManager;
        public Rectangle Bounds;
        /// <summary>
        /// Caps the queue in Echo and sets the panel height in Initialize; changing it after
        /// Initialize alters the trimming but does not resize Bounds.
        /// </summary>
        public int MaxLineCount = 20;
        /// <summary>
        /// Oldest line first; Draw walks it in this order from top to bottom.
        /// </summary>
        readonly Queue<Line> _lines = new Queue<Line>();

        public OutputWindow(Game game)
            : base(game)
        {
            // Registered in the constructor so that other code can look the window up by type
            // before or during initialization.
            Game.Services.AddService(typeof(OutputWindow), this);
            // The highest draw order makes this component draw after the others, so the panel
            // appears on top.
            DrawOrder = Int32.MaxValue;
        }

        public override void Initialize()
        {
            _debugManager = Game.Services.GetService(typeof(DebugManager)) as DebugManager;
            if (_debugManager == null)
            {
                // The DebugManager service must already be added when Initialize runs; otherwise
                // initialization stops here.
                throw new InvalidOperationException("Coudn't find DebugManager.");
            }

            IDebugCommandHost host = Game.Services.GetService(typeof(IDebugCommandHost)) as IDebugCommandHost;
            if (host != null)
            {
                host.RegisterCommand("output", "OutputWindow", CommandExecute);
                Visible = true;
            }

            base.Initialize();

            // Example: a title-safe width of 1280 gives xMargin 32, Bounds.X 32 and Width 1280 -
            // 64 = 1216; only the safe area's width is used, not its X offset.
            float width;
            width = GraphicsDevice.Viewport.TitleSafeArea.Width;
            var xMargin = width * 0.025F;
            Bounds = new Rectangle();
            Bounds.X = (int)xMargin;
            Bounds.Y = 32;
            Bounds.Width = (int)(width - Bounds.X - Bounds.X);
            // The height fits exactly MaxLineCount lines of the debug font, e.g. 20 lines at 16 px
            // give 320.
            Bounds.Height = MaxLineCount * _debugManager.DebugFont.LineSpacing;
        }

        public void Echo(string text)
        {
            Echo(new Line { Text = text, Color = Color.White });
        }

        public void Echo(string text, Color color)
        {
            Echo(new Line { Text = text, Color = color });
        }

        public void Echo(Line line)
        {
            lock (_lines)
            {
                _lines.Enqueue(line);
                // Trims from the front, so the 21st line with the default cap drops the oldest
                // one.
                while (_lines.Count > MaxLineCount)
                    _lines.Dequeue();
            }
        }

        public void CommandExecute(IDebugCommandHost host, string command, IList<string> arguments)
        {
            // With no arguments the window is toggled, and the loop below does nothing.
            if (arguments.Count == 0)
                Visible = !Visible;

            foreach (string arg in arguments)
            {
                // Lowercased and split on ':', with only the part before the first colon matched,
                // so "ON:x" acts as "on"; unrecognised words are ignored.
                string[] args = arg.ToLower().Split(':');

                switch (args[0])
                {
                    case "on":
                        Visible = true;
                        break;

                    case "off":
                        Visible = false;
                        break;

                    case "cls":
                        ClearOutput();
                        break;

                    case "/?":
                    case "--help":
                        host.Echo("output");
                        host.Echo("output [on|off|cls]");
                        host.Echo("Options:");
                        host.Echo("       on     Display.");
                        host.Echo("       off    Hide.");
                        host.Echo("       cls    Clear.");
                        
                        break;
                }

            }
        }

        /// <summary>
        /// Removes every line. A call stays only where PROFILE is defined; the library defines it,
        /// so `output cls` clears.
        /// </summary>
        [Conditional("PROFILE")]
        public void ClearOutput()
        {
            lock (_lines)
            {
                _lines.Clear();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteFont font = _debugManager.DebugFont;
            SpriteBatch spriteBatch = _debugManager.SpriteBatch;
            Texture2D whiteTexture = _debugManager.WhiteTexture;

            // Deferred sorting, with null for every state argument, so SpriteBatch uses its
            // default states.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null);
            // The black fill with alpha 200 covers the whole of Bounds, however many lines are
            // queued.
            spriteBatch.Draw(whiteTexture, Bounds, new Color(0, 0, 0, 200));

            // write text lines
            Vector2 position = new Vector2(Bounds.X, Bounds.Y);
            // Held for the whole loop so that no Echo or ClearOutput call changes the queue while
            // it is being enumerated.
            lock (_lines)
            {
                foreach (var line in _lines)
                {
                    spriteBatch.DrawString(font, line.Text, position, line.Color);
                    // Each line is one font line-spacing lower, which matches the height
                    // Initialize gave Bounds.
                    position.Y += font.LineSpacing;
                }
            }
            spriteBatch.End();
        }
    }
}
