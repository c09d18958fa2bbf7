/*
 * Shows a small translucent panel at the right of the viewport listing counters that other code
 * writes into its public fields. Initialize needs a DebugManager service for the font, sprite
 * batch and white texture, and registers a "Properties" command when a command host exists. Each
 * Draw rebuilds the text in one reused StringBuilder and measures it. It then places a padded
 * background with Layout and centres the text inside that background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace PerformanceMeasuring.GameDebugTools
{
    public class Properties : DrawableGameComponent
    {
        public TimeSpan SampleSpan { get; set; }

        public int DrawRangeElements = 0;
        public int ActualColiders = 0;
        public int PotentialColiders = 0;
        public int VisibleSprites = 0;
        public int Entities = 0;
        public int Particles = 0;



        DebugManager debugManager;
        int sampleFrames = 0;
        /// <summary>
        /// Reused on every frame; Draw clears it by setting Length instead of allocating a new
        /// builder.
        /// </summary>
        StringBuilder stringBuilder = new StringBuilder(16);

        public Properties(Game game)
            : base(game)
        {
            SampleSpan = TimeSpan.FromMilliseconds(1);
        }

        public override void Initialize()
        {
                debugManager = Game.Services.GetService(typeof(DebugManager)) as DebugManager;
                // DebugManager must be registered before this component initializes.
                if (debugManager == null)
                    throw new InvalidOperationException("DebugManager is not registered.");

                IDebugCommandHost host = Game.Services.GetService(typeof(IDebugCommandHost)) as IDebugCommandHost;
                if (host != null)
                {
                    host.RegisterCommand("Properties", "Properties [on|off]", CommandExecute);
                    Visible = true;
                }

                sampleFrames = 0;
                stringBuilder.Length = 0;

                base.Initialize();

        }

        /// <summary>
        /// No arguments toggle visibility; each argument is lowercased and compared whole, with no
        /// colon splitting, and unknown words are ignored.
        /// </summary>
        void CommandExecute(IDebugCommandHost host, string command, IList<string> arguments)
        {
            if (arguments.Count == 0)
                Visible = !Visible;

            foreach (string arg in arguments)
            {
                switch (arg.ToLower())
                {
                    case "on":
                        Visible = true;
                        break;
                    case "off":
                        Visible = false;
                        break;

                    case "/?":
                    case "--help":
                        host.Echo("Properties [on|off]");
                        host.Echo("Options:");
                        host.Echo("       on     Display Properties.");
                        host.Echo("       off    Hide Properties."); 
                        break;
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
        }

        public override void Draw(GameTime gameTime)
        {
            sampleFrames++;

            // Setting Length to 0 empties the builder while keeping its buffer.
            stringBuilder.Length = 0;
            stringBuilder.Append("Properties: ");
            stringBuilder.Append("\n");
            stringBuilder.Append("Entities: ");
            stringBuilder.AppendNumber(Entities);
            stringBuilder.Append("\n");

            stringBuilder.Append("Particles: ");
            stringBuilder.AppendNumber(Particles);
            stringBuilder.Append("\n");

            stringBuilder.Append("WorldSpriteBatch Draws: ");
            stringBuilder.AppendNumber(DrawRangeElements);
            SpriteBatch spriteBatch = debugManager.SpriteBatch;
            SpriteFont font = debugManager.DebugFont;

            Vector2 textSize = font.MeasureString(stringBuilder);
            // Adds 20 px to each dimension, which becomes 10 px of padding on each side once the
            // text is centred, e.g. text of 180x60 gives a 200x80 panel.
            Rectangle backgroundRect = new Rectangle(0, 0, (int)textSize.X + 20, (int)textSize.Y + 20);

            Layout screenLayout = new Layout(spriteBatch.GraphicsDevice.Viewport);
            // TopRight with a vertical margin of 0.5 puts the panel's top edge halfway down, e.g.
            // in a 1280x720 viewport at the origin: X = (int)(1280*0.99) - 200 = 1067 and Y = 360.
            backgroundRect = screenLayout.Place(backgroundRect, 0.01f, 0.5f, Align.TopRight);
            textSize = font.MeasureString(stringBuilder);
            // Making the panel the client area lets the next Place position the text relative to
            // the panel rather than the screen; with zero margins the text lands 10 px in, as in
            // the example above.
            screenLayout.ClientArea = backgroundRect;
            Vector2 textLocation = screenLayout.Place(textSize, 0, 0, Align.Center);

            spriteBatch.Begin();
            // The black fill with alpha 128 is drawn before the text so the text sits on top of
            // it.
            spriteBatch.Draw(debugManager.WhiteTexture, backgroundRect, new Color(0, 0, 0, 128));
            spriteBatch.DrawString(font, stringBuilder, textLocation, Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
