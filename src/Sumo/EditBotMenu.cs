/*
 * Menu for editing one bot's profile: a caption with the bot's name, four skill sliders and a back
 * button. The caller must assign BotProfile before the menu is added to the manager, because
 * OnAddedToManager copies the profile's name and skills into the controls. Moving a slider changes
 * nothing in the profile by itself. When back is chosen, the four slider values are written into
 * the profile and the profile is saved to storage before the menu closes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Sumo
{
    public class EditBotMenu : Menu
    {
        /// <summary>
        /// This profile is read when the menu is added and written and saved on back. It must be
        /// non-null at both points.
        /// </summary>
        public BotProfile BotProfile;

        private LabelControl _nameLabel;

        private SliderControl _accuracySlider;

        private SliderControl _agilitySlider;

        private SliderControl _aggressionSlider;

        private SliderControl _intelligenceSlider;

        public EditBotMenu(SumoGame game, string title)
            : base(game, title)
        {
            // The caption has no text until OnAddedToManager copies in the profile's name.
            _nameLabel = new LabelControl(_game) { Position = new Vector2(0, 6), Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.CaptionColour, TextAlign = TextAlign.Centre };

            var accuracyLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 5), Text = "accuracy", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreRight };

            _accuracySlider = new SliderControl(_game) { Position = new Vector2(0.5f, 5), Tint = Menu.StandardColour, Size = new Vector2(5, 0.5f), HelpText = "set the accuracy of the bot's attacks" };

            var agilityLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 4), Text = "agility", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreRight };

            _agilitySlider = new SliderControl(_game) { Position = new Vector2(0.5f, 4), Tint = Menu.StandardColour, Size = new Vector2(5, 0.5f), HelpText = "set the agility of the bot's movement" };

            var aggressionLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 3), Text = "aggression", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreRight };

            _aggressionSlider = new SliderControl(_game) { Position = new Vector2(0.5f, 3), Tint = Menu.StandardColour, Size = new Vector2(5, 0.5f), HelpText = "set the aggression of the bot's attacks" };

            var intelligenceLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 2), Text = "intelligence", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreRight };

            _intelligenceSlider = new SliderControl(_game) { Position = new Vector2(0.5f, 2), Tint = Menu.StandardColour, Size = new Vector2(5, 0.5f), HelpText = "set the intelligence of the bot" };

            var backButton = new TextButtonControl(_game) { Position = new Vector2(0, -6), Text = "back", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "save changes and return to the previous menu" };
            backButton.Click += this.BackButtonClick;

            // Labels are added without an index. The sliders get 0 to 3 in their top-to-bottom
            // order (y 5 down to 2), and the back button also gets 0.
            AddControl(_nameLabel);
            AddControl(accuracyLabel);
            AddControl(agilityLabel);
            AddControl(aggressionLabel);
            AddControl(intelligenceLabel);
            AddControl(_accuracySlider, 0);
            AddControl(_agilitySlider, 1);
            AddControl(_aggressionSlider, 2);
            AddControl(_intelligenceSlider, 3);
            AddControl(backButton, 0);
        }

        protected override void OnAddedToManager()
        {
            // The controls are refilled on every add, so one menu instance can show whichever
            // profile was assigned last.
            _nameLabel.Text = BotProfile.Name;
            _accuracySlider.Value = BotProfile.Accuracy;
            _agilitySlider.Value = BotProfile.Agility;
            _aggressionSlider.Value = BotProfile.Aggression;
            _intelligenceSlider.Value = BotProfile.Intelligence;

            // The base handling runs only after the controls already hold the profile's values.
            base.OnAddedToManager();
        }

        /// <summary>
        /// SaveOptions runs before Close, so the profile is persisted even if closing removes the
        /// menu.
        /// </summary>
        protected override bool OnBack()
        {
            SaveOptions();

            Close();

            return true;
        }

        private void BackButtonClick(Object sender, EventArgs e)
        {
            OnBack();
        }

        /// <summary>
        /// Only the four skills are written back; the name label is display only. The final Save
        /// call stores the whole profile at its Location.
        /// </summary>
        private void SaveOptions()
        {
            BotProfile.Accuracy = _accuracySlider.Value;
            BotProfile.Agility = _agilitySlider.Value;
            BotProfile.Aggression = _aggressionSlider.Value;
            BotProfile.Intelligence = _intelligenceSlider.Value;

            BotProfile.Save();
        }
    }
}
