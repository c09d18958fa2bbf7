/*
 * Menu with a sound-effects volume slider, a music volume slider and a back button. Moving either
 * slider pushes its value straight to the sound manager, so the change is heard at once. The
 * environment settings are written only when the menu is left through back. Both sliders are
 * loaded from those settings at construction and again each time the menu is added to the manager,
 * so a reopened menu starts from the stored values.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Sumo
{
    public class AudioMenu : Menu
    {
        public static Boolean ToggleFullscreen;

        private SliderControl _musicSlider;

        private SliderControl _sfxSlider;

        public AudioMenu(SumoGame game, string title)
            : base(game, title)
        {
            var soundLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 5), Text = "sound", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreRight };

            _sfxSlider = new SliderControl(_game) { Position = new Vector2(0.5f, 5), Tint = Menu.StandardColour, Size = new Vector2(5, 0.5f), HelpText = "set the volume of sound effects" };
            // Both directions share one handler, because the handler only needs to read the
            // slider's new Value.
            _sfxSlider.IncreasedValue += this.SfxSliderValueChanged;
            _sfxSlider.DecreasedValue += this.SfxSliderValueChanged;

            var musicLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 4), Text = "music", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreRight };

            _musicSlider = new SliderControl(_game) { Position = new Vector2(0.5f, 4), Tint = Menu.StandardColour, Size = new Vector2(5, 0.5f), HelpText = "set the volume of the music" };
            _musicSlider.IncreasedValue += this.MusicSliderValueChanged;
            _musicSlider.DecreasedValue += this.MusicSliderValueChanged;

            var backButton = new TextButtonControl(_game) { Position = new Vector2(0, -6), Text = "back", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "save changes and return to the previous menu" };
            backButton.Click += this.BackButtonClick;

            // Labels are added without an index. The sfx slider, the music slider and the back
            // button are added with 0, 1 and 0.
            AddControl(soundLabel);
            AddControl(_sfxSlider, 0);

            AddControl(musicLabel);
            AddControl(_musicSlider, 1);

            AddControl(backButton, 0);

            // The sliders are filled here so they hold the stored volumes even before
            // OnAddedToManager first runs.
            _musicSlider.Value = _game.EnvironmentSettings.MusicVolume;
            _sfxSlider.Value = _game.EnvironmentSettings.SfxVolume;
        }

        protected override void OnAddedToManager()
        {
            _musicSlider.Value = _game.EnvironmentSettings.MusicVolume;
            _sfxSlider.Value = _game.EnvironmentSettings.SfxVolume;
        }

        /// <summary>
        /// Settings are saved before Close, so leaving by either the back input or the back button
        /// keeps the slider values.
        /// </summary>
        protected override Boolean OnBack()
        {
            SaveOptions();

            Close();

            return true;
        }

        /// <summary>
        /// Only the live sound manager is changed here. The stored setting waits for SaveOptions.
        /// </summary>
        private void SfxSliderValueChanged(Object sender, EventArgs e)
        {
            _game.SoundManager.SfxVolume = _sfxSlider.Value;
        }

        private void MusicSliderValueChanged(Object sender, EventArgs e)
        {
            _game.SoundManager.MusicVolume = _musicSlider.Value;
        }

        /// <summary>
        /// The button goes through OnBack, so clicking it and pressing back share the same
        /// save-then-close path.
        /// </summary>
        private void BackButtonClick(Object sender, EventArgs e)
        {
            OnBack();
        }

        /// <summary>
        /// Copies both slider values into the environment settings. The sound manager already
        /// received them from the change handlers.
        /// </summary>
        private void SaveOptions()
        {
            _game.EnvironmentSettings.MusicVolume = _musicSlider.Value;

            _game.EnvironmentSettings.SfxVolume = _sfxSlider.Value;
        }
    }
}
