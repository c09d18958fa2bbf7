/*
 * Builds a settings screen of label and control pairs for visual effects and keeps each control in
 * step with the game's EnvironmentSettings. Every list and slider writes its value into the
 * settings as soon as it changes, through one handler shared by its increase and decrease events.
 * The controls are loaded from the settings at the end of construction and again whenever the menu
 * is added to its manager, so a reopened menu shows the current values. Leaving the menu, by the
 * back button or the back action, writes every value once more and then closes it.
 */
namespace Sumo
{
    using Microsoft.Xna.Framework;

    public class EffectsMenu : Menu
    {
        /// <summary>
        /// List controls map their SelectedIndex onto a setting: yes/no lists become a bool, and
        /// the others are stored as a raw int or cast to an enum.
        /// </summary>
        private ListControl _bloomList;
        private ListControl _trailEffectsList;
        private ListControl _shockwaveList;
        /// <summary>
        /// Slider values are copied to and from the settings unchanged; their range is whatever
        /// SliderControl allows.
        /// </summary>
        private SliderControl _playerColoursSlider;
        private SliderControl _screenFlashSlider;
        private SliderControl _screenShakeSlider;
        private ListControl _gridEffectList;
        private SliderControl _particlesSlider;
        private ListControl _scanlinesList;

        public EffectsMenu(SumoGame game, string title)
            : base(game, title)
        {
            var bloomLabel = new LabelControl(_game);
            _bloomList = new ListControl(_game);
            var trailEffectsLabel = new LabelControl(_game);
            _trailEffectsList = new ListControl(_game);
            var colourEffectsLabel = new LabelControl(_game);
            _shockwaveList = new ListControl(_game);
            var playerColoursLabel = new LabelControl(_game);
            _playerColoursSlider = new SliderControl(_game);
            var screenFlashLabel = new LabelControl(_game);
            _screenFlashSlider = new SliderControl(_game);
            var screenShakeLabel = new LabelControl(_game);
            _screenShakeSlider = new SliderControl(_game);
            var gridEffectsLabel = new LabelControl(_game);
            _gridEffectList = new ListControl(_game);
            var particlesLabel = new LabelControl(_game);
            _particlesSlider = new SliderControl(_game);
            var scanlinesLabel = new LabelControl(_game);
            _scanlinesList = new ListControl(_game);
            var backButton = new TextButtonControl(_game);

            // Rows start at y = 5 and step down one unit per setting, so the eight rows run from 5
            // to -2, with the back button set apart at -6.
            var y = 5.0f;
            // Labels sit at x = -0.5 aligned right and their controls at x = 0.5 aligned left,
            // leaving a one-unit gap centred on x = 0.
            trailEffectsLabel.Position = new Vector2(-0.5f, y);
            trailEffectsLabel.Text = "trail effects";
            trailEffectsLabel.Font = _bitmapFont;
            trailEffectsLabel.FontSize = FontSize;
            trailEffectsLabel.Tint = LabelColour;
            trailEffectsLabel.TextAlign = TextAlign.CentreRight;

            _trailEffectsList.Position = new Vector2(0.5f, y);
            _trailEffectsList.Font = _bitmapFont;
            _trailEffectsList.FontSize = FontSize;
            _trailEffectsList.Tint = StandardColour;
            _trailEffectsList.TextAlign = TextAlign.CentreLeft;
            _trailEffectsList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
            _trailEffectsList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
            _trailEffectsList.ButtonSize = new Vector2(0.5f, 0.5f);
            // Both directions share one handler, since each handler only reads the control's
            // current value.
            _trailEffectsList.IncreasedValue += this.TrailEffectsListValueChanged;
            _trailEffectsList.DecreasedValue += this.TrailEffectsListValueChanged;
            _trailEffectsList.HelpText = "toggle whether game objects emit particle trails";
            // Option order matters: index 0 means off and index 1 means on, both in the handler
            // and in SetValuesFromSettings.
            _trailEffectsList.AddOption("no");
            _trailEffectsList.AddOption("yes");
            // This default only holds until SetValuesFromSettings runs at the end of the
            // constructor.
            _trailEffectsList.SelectedIndex = 0;

            y--;
            playerColoursLabel.Position = new Vector2(-0.5f, y);
            playerColoursLabel.Text = "inherit player colours";
            playerColoursLabel.Font = _bitmapFont;
            playerColoursLabel.FontSize = FontSize;
            playerColoursLabel.Tint = LabelColour;
            playerColoursLabel.TextAlign = TextAlign.CentreRight;

            _playerColoursSlider.Position = new Vector2(0.5f, y);
            _playerColoursSlider.Tint = StandardColour;
            // Sliders get an explicit size in place of the font and arrow-button setup the lists
            // use.
            _playerColoursSlider.Size = new Vector2(5.0f, 0.5f);
            _playerColoursSlider.IncreasedValue += this.PlayerColoursSliderValueChanged;
            _playerColoursSlider.DecreasedValue += this.PlayerColoursSliderValueChanged;
            _playerColoursSlider.HelpText = "set the amount of the player's colour to use for particle effects";

            y--;
            screenFlashLabel.Position = new Vector2(-0.5f, y);
            screenFlashLabel.Text = "screen flash";
            screenFlashLabel.Font = _bitmapFont;
            screenFlashLabel.FontSize = FontSize;
            screenFlashLabel.Tint = LabelColour;
            screenFlashLabel.TextAlign = TextAlign.CentreRight;

            _screenFlashSlider.Position = new Vector2(0.5f, y);
            _screenFlashSlider.Tint = StandardColour;
            _screenFlashSlider.Size = new Vector2(5.0f, 0.5f);
            _screenFlashSlider.IncreasedValue += this.ScreenFlashSliderValueChanged;
            _screenFlashSlider.DecreasedValue += this.ScreenFlashSliderValueChanged;
            _screenFlashSlider.HelpText = "set the level of screen flashing";

            y--;
            screenShakeLabel.Position = new Vector2(-0.5f, y);
            screenShakeLabel.Text = "screen shake";
            screenShakeLabel.Font = _bitmapFont;
            screenShakeLabel.FontSize = FontSize;
            screenShakeLabel.Tint = LabelColour;
            screenShakeLabel.TextAlign = TextAlign.CentreRight;

            _screenShakeSlider.Position = new Vector2(0.5f, y);
            _screenShakeSlider.Tint = StandardColour;
            _screenShakeSlider.Size = new Vector2(5.0f, 0.5f);
            _screenShakeSlider.IncreasedValue += this.ScreenShakeSliderValueChanged;
            _screenShakeSlider.DecreasedValue += this.ScreenShakeSliderValueChanged;
            _screenShakeSlider.HelpText = "set the level of screen shaking for explosion effects";

            y--;
            gridEffectsLabel.Position = new Vector2(-0.5f, y);
            gridEffectsLabel.Text = "grid";
            gridEffectsLabel.Font = _bitmapFont;
            gridEffectsLabel.FontSize = FontSize;
            gridEffectsLabel.Tint = LabelColour;
            gridEffectsLabel.TextAlign = TextAlign.CentreRight;

            _gridEffectList.Position = new Vector2(0.5f, y);
            _gridEffectList.Font = _bitmapFont;
            _gridEffectList.FontSize = FontSize;
            _gridEffectList.Tint = StandardColour;
            _gridEffectList.TextAlign = TextAlign.CentreLeft;
            _gridEffectList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
            _gridEffectList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
            _gridEffectList.ButtonSize = new Vector2(0.5f, 0.5f);
            _gridEffectList.IncreasedValue += this.GridEffectListValueChanged;
            _gridEffectList.DecreasedValue += this.GridEffectListValueChanged;
            _gridEffectList.HelpText = "set the grid effect behaviour";
            // These options are cast by index to GridEffect, so index 2 here becomes
            // (GridEffect)2; the list has to stay in the enum's order for the text shown to match
            // the setting.
            _gridEffectList.AddOption("off");
            _gridEffectList.AddOption("static");
            _gridEffectList.AddOption("glow");
            _gridEffectList.AddOption("dynamic");
            // Starts on static, index 1, until the stored settings are loaded.
            _gridEffectList.SelectedIndex = 1;

            y--;
            particlesLabel.Position = new Vector2(-0.5f, y);
            particlesLabel.Text = "particles";
            particlesLabel.Font = _bitmapFont;
            particlesLabel.FontSize = FontSize;
            particlesLabel.Tint = LabelColour;
            particlesLabel.TextAlign = TextAlign.CentreRight;

            _particlesSlider.Position = new Vector2(0.5f, y);
            _particlesSlider.Tint = StandardColour;
            _particlesSlider.Size = new Vector2(5.0f, 0.5f);
            _particlesSlider.IncreasedValue += this.ParticlesSliderValueChanged;
            _particlesSlider.DecreasedValue += this.ParticlesSliderValueChanged;
            _particlesSlider.HelpText = "set the number of particles created for effects";

            y--;
            bloomLabel.Position = new Vector2(-0.5f, y);
            bloomLabel.Text = "bloom";
            bloomLabel.Font = _bitmapFont;
            bloomLabel.FontSize = FontSize;
            bloomLabel.Tint = LabelColour;
            bloomLabel.TextAlign = TextAlign.CentreRight;

            _bloomList.Position = new Vector2(0.5f, y);
            _bloomList.Font = _bitmapFont;
            _bloomList.FontSize = FontSize;
            _bloomList.Tint = StandardColour;
            _bloomList.TextAlign = TextAlign.CentreLeft;
            _bloomList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
            _bloomList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
            _bloomList.ButtonSize = new Vector2(0.5f, 0.5f);
            _bloomList.IncreasedValue += this.BloomListValueChanged;
            _bloomList.DecreasedValue += this.BloomListValueChanged;
            _bloomList.HelpText = "set the intensity of the bloom filter";
            // Bloom stores the raw SelectedIndex as an int, so adding options here changes the
            // values the setting can take.
            _bloomList.AddOption("no");
            _bloomList.AddOption("yes");
            _bloomList.SelectedIndex = 0;

            y--;
            scanlinesLabel.Position = new Vector2(-0.5f, y);
            scanlinesLabel.Text = "scanlines";
            scanlinesLabel.Font = _bitmapFont;
            scanlinesLabel.FontSize = FontSize;
            scanlinesLabel.Tint = LabelColour;
            scanlinesLabel.TextAlign = TextAlign.CentreRight;

            _scanlinesList.Position = new Vector2(0.5f, y);
            _scanlinesList.Font = _bitmapFont;
            _scanlinesList.FontSize = FontSize;
            _scanlinesList.Tint = StandardColour;
            _scanlinesList.TextAlign = TextAlign.CentreLeft;
            _scanlinesList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
            _scanlinesList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
            _scanlinesList.ButtonSize = new Vector2(0.5f, 0.5f);
            _scanlinesList.IncreasedValue += this.ScanlinesListValueChanged;
            _scanlinesList.DecreasedValue += this.ScanlinesListValueChanged;
            _scanlinesList.HelpText = "set whether to display scanlines";
            _scanlinesList.AddOption("no");
            _scanlinesList.AddOption("yes");
            _scanlinesList.SelectedIndex = 0;

            // Placed below the last row and given row 0 below, unlike the numbered settings rows.
            backButton.Position = new Vector2(0, -6);
            backButton.Text = "back";
            backButton.Click += this.BackButtonClick;
            backButton.Font = _bitmapFont;
            backButton.FontSize = FontSize;
            backButton.Tint = StandardColour;
            backButton.TextAlign = TextAlign.Centre;
            // The back button carries no value of its own; its click is what triggers the save.
            backButton.HelpText = "save changes and return to the previous menu";

            // Labels are added with -1 and the back button with 0, while the eight adjustable
            // controls get rows 1 to 8 in the same top-to-bottom order they are drawn.
            var row = 1;
            this.AddControl(trailEffectsLabel, -1);
            this.AddControl(_trailEffectsList, row++);
            this.AddControl(playerColoursLabel, -1);
            this.AddControl(_playerColoursSlider, row++);
            this.AddControl(screenFlashLabel, -1);
            this.AddControl(_screenFlashSlider, row++);
            this.AddControl(screenShakeLabel, -1);
            this.AddControl(_screenShakeSlider, row++);
            this.AddControl(gridEffectsLabel, -1);
            this.AddControl(_gridEffectList, row++);
            this.AddControl(particlesLabel, -1);
            this.AddControl(_particlesSlider, row++);
            this.AddControl(bloomLabel, -1);
            this.AddControl(_bloomList, row++);
            this.AddControl(scanlinesLabel, -1);
            this.AddControl(_scanlinesList, row++);
            this.AddControl(backButton, 0);

            // Has to run after every control exists and has its options, because it assigns
            // SelectedIndex or Value on each of them.
            this.SetValuesFromSettings();
        }

        protected override void OnAddedToManager()
        {
            // Reloads from the settings each time the menu is added, so values changed since
            // construction appear when it opens again.
            this.SetValuesFromSettings();
        }

        protected override bool OnBack()
        {
            // Rewrites every setting from the controls before closing, so the settings end up
            // matching exactly what the menu last showed.
            this.SaveOptions();

            this.Close();
            return true;
        }

        private void BloomListValueChanged(object sender, System.EventArgs e)
        {
            // Bloom is applied straight away as an index, with no conversion.
            _game.EnvironmentSettings.Bloom = _bloomList.SelectedIndex;
        }

        private void TrailEffectsListValueChanged(object sender, System.EventArgs e)
        {
            // Index 0 turns trails off and any other index turns them on.
            if (_trailEffectsList.SelectedIndex == 0)
            {
                _game.EnvironmentSettings.TrailEffects = false;
            }
            else
            {
                _game.EnvironmentSettings.TrailEffects = true;
            }
        }

        private void ShockwaveListValueChanged(object sender, System.EventArgs e)
        {
            _game.EnvironmentSettings.ShockwaveType = (ShockwaveType)_shockwaveList.SelectedIndex;
        }

        private void PlayerColoursSliderValueChanged(object sender, System.EventArgs e)
        {
            // Takes effect immediately, before the menu is closed.
            _game.EnvironmentSettings.PlayerColoursValue = _playerColoursSlider.Value;
        }

        private void ScreenFlashSliderValueChanged(object sender, System.EventArgs e)
        {
            _game.EnvironmentSettings.ScreenFlash = _screenFlashSlider.Value;
        }

        private void ScreenShakeSliderValueChanged(object sender, System.EventArgs e)
        {
            _game.EnvironmentSettings.ScreenShake = _screenShakeSlider.Value;
        }

        private void GridEffectListValueChanged(object sender, System.EventArgs e)
        {
            // Direct cast from index to enum; see the option order set up in the constructor.
            _game.EnvironmentSettings.GridEffect = (GridEffect)_gridEffectList.SelectedIndex;
        }

        private void ParticlesSliderValueChanged(object sender, System.EventArgs e)
        {
            _game.EnvironmentSettings.Particles = _particlesSlider.Value;
        }

        private void ScanlinesListValueChanged(object sender, System.EventArgs e)
        {
            // Only index 1 turns scanlines on; SaveOptions instead treats index 0 as off and
            // anything else as on, and the two tests agree for this two-option list.
            _game.EnvironmentSettings.ShowScanlines = _scanlinesList.SelectedIndex == 1;
        }

        private void BackButtonClick(object sender, System.EventArgs e)
        {
            // Routed through OnBack so that the button and the back action both save and close in
            // the same way.
            this.OnBack();
        }

        /// <summary>
        /// Reverse of SaveOptions: each setting is pushed into its control, with booleans becoming
        /// index 0 or 1 and enums cast back to int.
        /// </summary>
        private void SetValuesFromSettings()
        {
            _bloomList.SelectedIndex = _game.EnvironmentSettings.Bloom;

            // True selects "yes" at index 1, false selects "no" at index 0, matching the order the
            // options were added in.
            if (_game.EnvironmentSettings.TrailEffects)
            {
                _trailEffectsList.SelectedIndex = 1;
            }
            else
            {
                _trailEffectsList.SelectedIndex = 0;
            }

            // Enum values are cast back to int, so each list's index lines up with its enum's
            // numeric value.
            _shockwaveList.SelectedIndex = (int)_game.EnvironmentSettings.ShockwaveType;
            // Each slider simply takes the stored value as it is.
            _playerColoursSlider.Value = _game.EnvironmentSettings.PlayerColoursValue;
            _screenFlashSlider.Value = _game.EnvironmentSettings.ScreenFlash;
            _screenShakeSlider.Value = _game.EnvironmentSettings.ScreenShake;
            _gridEffectList.SelectedIndex = (int)_game.EnvironmentSettings.GridEffect;
            _particlesSlider.Value = _game.EnvironmentSettings.Particles;

            if (_game.EnvironmentSettings.ShowScanlines)
            {
                _scanlinesList.SelectedIndex = 1;
            }
            else
            {
                _scanlinesList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Writes every control's current state to EnvironmentSettings in one pass, with the same
        /// mappings the change handlers apply one at a time.
        /// </summary>
        private void SaveOptions()
        {
            _game.EnvironmentSettings.Bloom = _bloomList.SelectedIndex;

            if (_trailEffectsList.SelectedIndex == 0)
            {
                _game.EnvironmentSettings.TrailEffects = false;
            }
            else
            {
                _game.EnvironmentSettings.TrailEffects = true;
            }

            _game.EnvironmentSettings.ShockwaveType = (ShockwaveType)_shockwaveList.SelectedIndex;
            _game.EnvironmentSettings.PlayerColoursValue = _playerColoursSlider.Value;
            _game.EnvironmentSettings.ScreenFlash = _screenFlashSlider.Value;
            _game.EnvironmentSettings.ScreenShake = _screenShakeSlider.Value;
            _game.EnvironmentSettings.GridEffect = (GridEffect)_gridEffectList.SelectedIndex;
            _game.EnvironmentSettings.Particles = _particlesSlider.Value;

            // For the two-option scanlines list, index 0 maps to false and index 1 maps to true.
            if (_scanlinesList.SelectedIndex == 0)
            {
                _game.EnvironmentSettings.ShowScanlines = false;
            }
            else
            {
                _game.EnvironmentSettings.ShowScanlines = true;
            }
        }
    }
}
