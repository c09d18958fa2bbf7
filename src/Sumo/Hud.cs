using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// The heads-up display of a match: the clock at the top, pulsing when the arena says so, and
    /// each player's kills and score in a corner in its team's colour. It is drawn over the scene
    /// from a fixed camera, so it stays put while the game camera follows the ships, and only
    /// while a match is shown.
    /// </summary>
    public class Hud
    {
        private const int PulseTicks = 30;

        private SumoGame _game;
        private BitmapFont _font;
        private int _pulseTicks;

        public Hud(SumoGame game)
        {
            _game = game;
        }

        public bool Visible { get; private set; }

        public int MinutesRemaining { get; private set; }

        public int SecondsRemaining { get; private set; }

        /// <summary>
        /// The clock as shown, minutes and two-digit seconds.
        /// </summary>
        public string TimeText
        {
            get { return String.Format( "{0}:{1:00}", MinutesRemaining, SecondsRemaining ); }
        }

        public void LoadContent()
        {
            _font = _game.FontManager.GetBitmapFont( "Standard" );
        }

        public void Show()
        {
            Visible = true;
            _pulseTicks = 0;
        }

        public void Hide()
        {
            Visible = false;
        }

        public void Update()
        {
            if( _pulseTicks > 0 )
                _pulseTicks--;
        }

        public void Draw()
        {
            if( !Visible || _font == null )
                return;

            float halfHeight = CameraManager.Distance * (float)Math.Tan( MathHelper.PiOver4 / 2.0f );
            float halfWidth = halfHeight * _game.GraphicsDevice.Viewport.AspectRatio;

            BasicEffect effect = (BasicEffect)_game.EffectManager.GetEffect( "BasicEffect" );
            effect.World = Matrix.Identity;
            effect.View = _game.CameraManager.OverlayViewMatrix;
            effect.Projection = _game.ProjectionMatrix;

            WorldSpriteBatch batch = _game.WorldSpriteBatch;
            batch.Begin( effect, effect.View );

            float pulse = (float)_pulseTicks / PulseTicks;
            Color clockColour = MinutesRemaining == 0 && SecondsRemaining <= 10 ? new Color( 1.0f, 0.4f, 0.3f ) : Color.White;
            batch.DrawString( _font, new Vector2( 0.0f, halfHeight - 1.0f ), new Vector2( 1.0f + 0.6f * pulse ), TimeText, TextAlign.Centre, clockColour, RenderState.Transparent );

            foreach( Player player in _game.TeamManager.Players )
            {
                bool right = (player.PlayerId & 1) == 1;
                bool bottom = player.PlayerId >= 2;
                Vector2 position = new Vector2( right ? halfWidth - 0.6f : -halfWidth + 0.6f, bottom ? -halfHeight + 1.6f : halfHeight - 0.8f );
                TextAlign align = right ? TextAlign.CentreRight : TextAlign.CentreLeft;
                Color colour = player.Team != null ? player.Team.Data.Colour.ToColor() : Color.White;
                batch.DrawString( _font, position, new Vector2( 0.6f ), player.ProfileDisplayName, align, colour, RenderState.Transparent );
                string results = String.Format( "kills {0}  score {1}", player.Kills, player.Score );
                batch.DrawString( _font, position - new Vector2( 0.0f, 0.7f ), new Vector2( 0.5f ), results, align, Color.White, RenderState.Transparent );
            }

            batch.End();
        }

        /// <summary>
        /// Makes the clock swell and shrink back, to mark a minute or a final second.
        /// </summary>
        public void PulseTime()
        {
            _pulseTicks = PulseTicks;
        }

        public void UpdateTimeRemaining(int secondsRemaining, int minutesRemaining)
        {
            SecondsRemaining = secondsRemaining;
            MinutesRemaining = minutesRemaining;
        }
    }
}
