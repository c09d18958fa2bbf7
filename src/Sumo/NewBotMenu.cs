/*
 * Takes a name typed into the box and asks the bot profile manager to create a bot with it. On
 * success this menu closes and the edit bot menu is handed the new profile and added. On a null
 * result the message label says why and the menu stays open. Each time the menu is added to its
 * manager the box and message are cleared. The back button and OnBack both just close it.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Names a new bot in a text box, then creates it and opens EditBotMenu on it in its place.
    /// </summary>
    public class NewBotMenu : Menu
    {
        private TextBoxControl _nameTextBox;

        private LabelControl _messageLabel;

        public NewBotMenu(SumoGame game, string title)
            : base(game, title)
        {
            var nameLabel = new LabelControl(_game) { Position = new Vector2(0, 4), Text = "name your bot", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.Centre };

            // The box's Position is its left edge, so it is moved left by half its width.
            _nameTextBox = new TextBoxControl(_game) { Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreLeft, HelpText = "the name of the new bot" };
            _nameTextBox.Position = new Vector2((_nameTextBox.Bounds.Left - _nameTextBox.Bounds.Right) / 2, 3);

            _messageLabel = new LabelControl(_game) { Position = new Vector2(0, 1.5f), Text = String.Empty, Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.CaptionColour, TextAlign = TextAlign.Centre };

            var createButton = new TextButtonControl(_game) { Position = new Vector2(0, -4.5f), Text = "create", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "create the bot and edit its skills" };
            createButton.Click += this.CreateButtonClick;

            var backButton = new TextButtonControl(_game) { Position = new Vector2(0, -6), Text = "back", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "return to the previous menu without a new bot" };
            backButton.Click += this.BackButtonClick;

            AddControl(nameLabel);
            AddControl(_messageLabel);
            AddControl(_nameTextBox, 0);
            AddControl(createButton, 1);
            AddControl(backButton, 2);
        }

        protected override void OnAddedToManager()
        {
            // Clearing on every add means a name or refusal from an earlier visit is not shown
            // when the menu is opened again.
            _nameTextBox.ResetText();
            _messageLabel.Text = String.Empty;
        }

        protected override bool OnBack()
        {
            Close();
            return true;
        }

        /// <summary>
        /// A blank name or one another bot has is refused with a message, since bots are found by
        /// name.
        /// </summary>
        private void CreateButtonClick(Object sender, EventArgs e)
        {
            BotProfile botProfile = _game.BotProfileManager.Create(_nameTextBox.Text);
            if (botProfile == null)
            {
                // The trimmed text tells the two refusals apart: a name of only spaces, such as "
                // ", trims to length 0 and gets "enter a name"; any other refused name is reported
                // as taken.
                _messageLabel.Text = _nameTextBox.Text.Trim().Length == 0 ? "enter a name" : "a bot has that name";
                return;
            }

            // The profile is given to the edit menu before AddMenu, so the edit menu has its bot
            // from the moment it is added.
            Close();
            var editBotMenu = (EditBotMenu)_menuManager.GetMenu(MenuType.EditBot);
            editBotMenu.BotProfile = botProfile;
            _menuManager.AddMenu(editBotMenu);
        }

        private void BackButtonClick(Object sender, EventArgs e)
        {
            // Routing the button through OnBack keeps both ways out the same.
            OnBack();
        }
    }
}
