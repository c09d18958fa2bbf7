/*
 * Runs the title screen: a scrolling row of letter images, a logo, a version label and a "press
 * start" button, with firework particle bursts spawned at random points while this menu is on top.
 * OnUpdate counts ticks to time each burst, cycles through four firework templates, and slides the
 * four letter images leftwards, wrapping each back to the right edge. Pressing start works out the
 * primary controller, picks that player's built-in name and matching profile, opens the main menu
 * and clears the scene.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.IO;

namespace Sumo
{
    public class IntroMenu : Menu
    {
        /// <summary>
        /// Counts updates toward the next firework burst; a burst fires once it passes 12.
        /// </summary>
        private int _ticks;
        /// <summary>
        /// Counts bursts within the current firework mode; after 101 bursts the mode advances.
        /// </summary>
        private int _phase;
        private ImageControl _sumoImage;
        private ImageControl s;
        private ImageControl u;
        private ImageControl m;
        private ImageControl o;
        /// <summary>
        /// Selects the firework template, cycling 0 to 3.
        /// </summary>
        private int _mode;
        private int _imageTicks;

        /// <summary>
        /// The title screen is the root menu, so there is nothing to go back to.
        /// </summary>
        public override bool AllowsBack { get { return false; } }

        public IntroMenu(SumoGame game, string title)
            : base(game, title)
        {
            // Create sumo image control
            _sumoImage = new ImageControl(_game);

            // Create standard controls
            LabelControl label = new LabelControl(_game);
            LabelControl versionControl = new LabelControl(_game);
            s = new ImageControl(_game);
            u = new ImageControl(_game);
            m = new ImageControl(_game);
            o = new ImageControl(_game);
            TextButtonControl startButton = new TextButtonControl(_game);
            #region Sumo control
            _sumoImage.Size = new Vector2(27, 11);
            _sumoImage.TextureInfo = _game.TextureManager.GetTextureInfo("SumoLogo");
            _sumoImage.Position = new Vector2(0.0f, 1.0f);
            _sumoImage.Tint = StandardColour;
            #endregion
            #region Title label
            label.Font = _bitmapFont;
            label.FontSize = new Vector2(9, 9);
            label.Position = new Vector2(0.0f, -0.5f);
            label.Tint = new Colour(0.2f, 0.2f, 0.2f, 1.0f);
            label.TextAlign = TextAlign.Centre;
            label.RenderState = RenderState.Opaque;
            label.Text = "SUMO";
            #endregion
            #region Version control
            versionControl.Font = _bitmapFont;
            versionControl.FontSize = FontSize * 0.75f;
            versionControl.Position = new Vector2(14, 8.6f);
            versionControl.Tint = StandardColour;
            versionControl.TextAlign = TextAlign.CentreRight;
            versionControl.Text = "version 1.12";
            #endregion
            #region Start button
            startButton.Position = new Vector2(0.0f, -6.0f);
            startButton.Text = "press start";
            startButton.Click += new EventHandler(StartButtonClick);
            startButton.Font = _bitmapFont;
            startButton.FontSize = FontSize * 2;
            startButton.Tint = StandardColour;
            startButton.TextAlign = TextAlign.Centre;
            startButton.HelpText = "press start to play sumo";
            startButton.StartToSelect = true;
            #endregion
            #region S control
            // The letters sit 20 units apart on one row, are half-transparent grey, and lock
            // position and scale so OnUpdate alone moves and sizes them.
            s.Size = new Vector2(16, 16);
            s.TextureInfo = _game.TextureManager.GetTextureInfo("S");
            s.Position = new Vector2(30.0f, -1.0f);
            s.Tint = new Colour(0.2f, 0.2f, 0.2f, 0.5f);
            s.RenderState = RenderState.Transparent;
            s.LockPosition = true;
            s.LockScale = true;
            #endregion
            #region U control
            // U, M and O copy the S's size, tint and render state so all four match.
            u.Size = s.Size;
            u.TextureInfo = _game.TextureManager.GetTextureInfo("U");
            u.Position = new Vector2(50.0f, -1.0f);
            u.Tint = s.Tint;
            u.RenderState = s.RenderState;
            u.LockPosition = true;
            u.LockScale = true;
            #endregion
            #region M control
            m.Size = s.Size;
            m.TextureInfo = _game.TextureManager.GetTextureInfo("M");
            m.Position = new Vector2(70.0f, -1.0f);
            m.Tint = s.Tint;
            m.RenderState = s.RenderState;
            m.LockPosition = true;
            m.LockScale = true;
            #endregion
            #region O control
            o.Size = s.Size;
            o.TextureInfo = _game.TextureManager.GetTextureInfo("O");
            o.Position = new Vector2(90.0f, -1.0f);
            o.Tint = s.Tint;
            o.RenderState = s.RenderState;
            o.LockPosition = true;
            o.LockScale = true;
            #endregion

            // Add controls
            AddControl(s, -1);
            AddControl(u, -1);
            AddControl(m, -1);
            AddControl(o, -1);
            AddControl(_sumoImage, -1);
            AddControl(versionControl, -1);
            // Only the start button is added with 0 rather than -1.
            AddControl(startButton, 0);
        }

        protected override void OnUpdate()
        {
            // Ticks only advance while this menu is on top, so bursts pause when another menu
            // covers it.
            if (_menuManager.TopMenu == this)
                _ticks++;

            if (_ticks > 12)
            {
                // With _ticks reset to a random value, the gap between bursts varies rather than
                // being a fixed 13 updates.
                _phase++;
                if (_phase > 100)
                {
                    _phase = 0;
                    // Mode runs 0, 1, 2, 3, then back to 0, each lasting 101 bursts.
                    _mode++;
                    if (_mode > 3)
                        _mode = 0;
                }
                 
                _ticks = RandomHelper.GetInt(6);

                ParticleSystem particleSystem = (ParticleSystem)_game.ActorFactory.Create(ActorClass.ParticleSystem);
                // Factory creation can yield null, in which case the burst is skipped but the tick
                // and phase counters have already moved on.
                if (particleSystem != null)
                {
                    particleSystem.Lifetime = 0.4f;
                    particleSystem.Tint = new Colour(0.2f, 0.2f, 0.8f, 1.0f);

                    // Mode 0 maps to MenuFireworks1 up to mode 3 mapping to MenuFireworks4.
                    switch (_mode)
                    {
                        case 0:
                            particleSystem.Template = _game.ParticleSystemTemplateManager.GetTemplate("MenuFireworks1");
                            break;
                        case 1:
                            particleSystem.Template = _game.ParticleSystemTemplateManager.GetTemplate("MenuFireworks2");
                            break;
                        case 2:
                            particleSystem.Template = _game.ParticleSystemTemplateManager.GetTemplate("MenuFireworks3");
                            break;
                        case 3:
                            particleSystem.Template = _game.ParticleSystemTemplateManager.GetTemplate("MenuFireworks4");
                            break;
                    }

                    // Each burst lands at a random point in the box from (-20, -10) to (20, 10).
                    particleSystem.Position = RandomHelper.GetVector(new Vector2(-20.0f, -10.0f), new Vector2(20.0f, 10.0f));
                    _game.Scene.AddNonDeterministicActor(particleSystem);
                }
            }

            // Moving 0.1 per update, a letter crosses the 120 units from 90 to -30 in about 1200
            // updates, then jumps back to 90.
            s.Position.X -= 0.1f;
            if (s.Position.X < -30.0f)
            {
                s.Position.X = 90.0f;
                // Each time the S wraps it gets a new random height and a random square size
                // between 15 and 17.
                s.Position.Y = RandomHelper.GetFloat(-2.0f, 2.0f);
                s.Size.X = RandomHelper.GetFloat(15.0f, 17.0f);
                s.Size.Y = s.Size.X;
            }

            u.Position.X -= 0.1f;
            if (u.Position.X < -30.0f)
            {
                u.Position.X = 90.0f;
                // The other letters take the S's current height and size when they wrap, so the
                // word re-forms on one line at one size as it re-enters in S, U, M, O order.
                u.Position.Y = s.Position.Y;
                u.Size = s.Size;
            }

            m.Position.X -= 0.1f;
            if (m.Position.X < -30.0f)
            {
                m.Position.X = 90.0f;
                m.Position.Y = s.Position.Y;
                m.Size = s.Size;
            }

            o.Position.X -= 0.1f;
            if (o.Position.X < -30.0f)
            {
                o.Position.X = 90.0f;
                o.Position.Y = s.Position.Y;
                o.Size = s.Size;
            }
        }

        private void StartButtonClick(object sender, EventArgs e)
        {
            _menuManager.SetPrimaryControllerId();
            // When no primary controller was found (-1), controller 0 is used, so the name lookup
            // always has a valid index.
            int controllerId = _menuManager.PrimaryControllerId != -1 ? _menuManager.PrimaryControllerId : 0;
            _game.PrimaryGamertag = _game.BuiltInPlayerNames[controllerId];
            // The profile is the one whose name equals the chosen built-in player name.
            _game.PrimaryPlayerProfile = _game.PlayerProfileManager.Profiles.Find(profile => profile.Name == _game.PrimaryGamertag);
            // The main menu is pushed before the scene is cleared, so the fireworks and other
            // actors are removed as play begins.
            _menuManager.AddMenu(_menuManager.GetMenu(MenuType.Main));
            _game.Scene.RemoveAllActors();
            _game.Scene.KillParticles();
            _game.DemoFinished();
        }
    }
}
