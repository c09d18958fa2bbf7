/*
 * Text label that shows a player's team ranking, optionally followed by the profile name, as
 * chosen by the player-label setting. When that setting is None, the label neither updates nor
 * draws. Each update turns the label's direction toward the origin and makes a first-placed label
 * pulse in scale. It also uses a smaller font for ranks 2 to 4 and a larger one for any other
 * rank. The text is rebuilt only when the ranking or the setting differs from the values stored at
 * the previous update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Sumo
{
    public class PositionLabel : Label
    {
        /// <summary>
        /// This is the ranking used for the current Text. It is reset to -1 in OnInitialise and
        /// compared each update to decide whether Text must be rebuilt.
        /// </summary>
        private Int32 _lastPosition;

        private Single _phase;

        private Single _strobe;

        private PlayerLabelInfo _lastPlayerLabelInfo;

        public PositionLabel(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get
            {
                return ActorClass.PositionLabel;
            }
        }

        protected override void OnInitialise()
        {
            base.OnInitialise();

            _lastPosition = -1;

            _phase = 0.0f;
            _strobe = 0.0f;
        }

        protected override void OnAddedToScene()
        {
            base.OnAddedToScene();

            FontSize = new Vector2(0.65f);
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            if(_game.EnvironmentSettings.PlayerLabelInfo == PlayerLabelInfo.None)
            {
                return;
            }

            // Updates _direction through HomingSystem.FaceTarget with the world origin as the
            // target and 0.04 as the last argument.
            HomingSystem.FaceTarget(Position, Vector2.Zero, ref _direction, 0.04f);

            // A player without a team keeps the previous text, scale and font size.
            if(_game.GetPlayer(PlayerId).Team != null)
            {
                var ranking = _game.GetPlayer(PlayerId).Team.Ranking;

                if(ranking == 1)
                {
                    Pulsate();
                }
                else
                {
                    // Resetting to 1 stops a label that loses first place from keeping whatever
                    // pulse scale it last had.
                    Scale = Vector2.One;
                }

                // The setting is compared too. For example, switching from Position to
                // PositionName while the player stays in third place still rebuilds the text.
                if(_lastPosition != ranking || _lastPlayerLabelInfo != _game.EnvironmentSettings.PlayerLabelInfo)
                {
                    if(_game.EnvironmentSettings.PlayerLabelInfo == PlayerLabelInfo.PositionName)
                    {
                        Text = String.Format("{0} {1}", ranking, _game.GetPlayer(PlayerId).ProfileDisplayName);
                    }
                    else if(_game.EnvironmentSettings.PlayerLabelInfo == PlayerLabelInfo.Position)
                    {
                        Text = ranking.ToString();
                    }

                    _lastPosition = ranking;
                }

                // Ranks 2, 3 and 4 use 0.45. Rank 1 and any other value fall to default and use
                // 0.85. Once a team exists, this replaces the 0.65 set in OnAddedToScene.
                switch(ranking)
                {

                    case 2:
                        FontSize.X = 0.45f;
                        FontSize.Y = 0.45f;
                        break;

                    case 3:
                        FontSize.X = 0.45f;
                        FontSize.Y = 0.45f;
                        break;

                    case 4:
                        FontSize.X = 0.45f;
                        FontSize.Y = 0.45f;
                        break;

                    default:
                        FontSize.X = 0.85f;
                        FontSize.Y = 0.85f;
                        break;
                }
            }

            // The setting is recorded after the comparison above and outside the team check, so
            // the next update compares against this frame's value.
            _lastPlayerLabelInfo = _game.EnvironmentSettings.PlayerLabelInfo;
        }

        protected override void OnDraw(WorldSpriteBatch batch, Single percentDone)
        {
            if(_game.EnvironmentSettings.PlayerLabelInfo == PlayerLabelInfo.None)
            {
                return;
            }

            base.OnDraw(batch, percentDone);
        }

        /// <summary>
        /// Scales between 0.9 and 1.1; phase advances 0.2 radians per update, and wrapping at 2π
        /// keeps it bounded.
        /// </summary>
        private void Pulsate()
        {
            var rateOfChange = 0.2f;

            var amplitude = 0.1f;

            _phase += rateOfChange;

            if(_phase > MathHelper.TwoPi)
            {
                _phase -= MathHelper.TwoPi;
            }

            // Example: after 8 updates the phase is 1.6, sin(1.6) is about 0.9996, and the scale
            // is about 1.1. A full cycle takes about 32 updates (2π / 0.2 ≈ 31.4).
            var t = 1 + (Single)Math.Sin(_phase) * amplitude;

            Scale = new Vector2(t);
        }

        /// <summary>
        /// Advances _strobe by 0.1 per call and wraps it at π, which keeps sin between 0 and 1.
        /// That value then blends the tint from the player's ship tint (0) toward white (1).
        /// </summary>
        private void Strobe()
        {
            var rateOfChange = 0.1f;

            _strobe += rateOfChange;

            if(_strobe > MathHelper.Pi)
            {
                _strobe -= MathHelper.Pi;
            }

            var t = (Single)Math.Sin(_strobe);

            _tint = ColourHelper.Lerp(_game.GetPlayer(_playerId).Ship.Tint, Colour.White, t);
        }
    }
}
