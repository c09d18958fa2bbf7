/*
 * Lets the player pick how many bots join the match and which bot profile fills each of the four
 * slots, and shows the stats of the focused profile. The constructor builds and places every
 * control, and fills each profile list in the same order as the profile manager's list. Each time
 * the menu is added to the manager, the bot-count range is rebuilt from the current human count,
 * the profile lists are refilled, and the slot lists beyond the bot count are hidden. Clicking
 * next and closing both write the choices back into the game options.
 */
using Microsoft.Xna.Framework;
using System;

namespace Sumo
{
    /// <summary>
    /// Represents the menu for choosing the bots.
    /// </summary>
    public class ChooseBotsMenu : Menu
    {
        /// <summary>
        /// SetControlValuesFromOptions and SetEnvironmentSettings index slots 0 to 3 directly, so
        /// they depend on exactly four profile lists existing.
        /// </summary>
        public const int MaxBots = 4;

        /// <summary>
        /// Holds the bot counts as text options. It is empty after construction and is filled only
        /// by SetBotCountListRange.
        /// </summary>
        ListControl _botCountList;
        /// <summary>
        /// Shows the focused profile's name, or the placeholder "BOT STATS" when no profile list
        /// has focus.
        /// </summary>
        LabelControl _botNameLabel;
        /// <summary>
        /// The four sliders only display the focused profile's stats. Nothing in this menu reads
        /// their values back.
        /// </summary>
        SliderControl _accuracySlider;
        SliderControl _agilitySlider;
        SliderControl _aggressionSlider;
        SliderControl _intelligenceSlider;
        LabelControl _accuracyLabel;
        LabelControl _agilityLabel;
        LabelControl _aggressionLabel;
        LabelControl _intelligenceLabel;

        /// <summary>
        /// One list per bot slot. Hidden slots keep their selection, and SetEnvironmentSettings
        /// still saves it.
        /// </summary>
        ListControl[] _botProfileList = new ListControl[MaxBots];

        #region Constructor

        public ChooseBotsMenu( SumoGame game, string title )
            : base( game, title )
        {
            LabelControl botCountLabel = new LabelControl( _game );
            _botCountList = new ListControl( _game );
            TextButtonControl nextButton = new TextButtonControl( _game );
            _botNameLabel = new LabelControl( _game );
            _accuracyLabel = new LabelControl( _game );
            _agilityLabel = new LabelControl( _game );
            _aggressionLabel = new LabelControl( _game );
            _intelligenceLabel = new LabelControl( _game );
            _accuracySlider = new SliderControl( _game );
            _agilitySlider = new SliderControl( _game );
            _aggressionSlider = new SliderControl( _game );
            _intelligenceSlider = new SliderControl( _game );

            botCountLabel.Position = new Vector2( -0.5f, 5.0f );
            botCountLabel.Text = "bots";
            botCountLabel.Font = _bitmapFont;
            botCountLabel.FontSize = FontSize * 2;
            botCountLabel.Tint = LabelColour;
            botCountLabel.TextAlign = TextAlign.CentreRight;

            _botCountList.Position = new Vector2( 0.5f, 5.0f );
            _botCountList.Font = _bitmapFont;
            _botCountList.FontSize = FontSize * 2;
            _botCountList.Tint = StandardColour;
            _botCountList.TextAlign = TextAlign.CentreLeft;
            _botCountList.PreviousImageInfo = _game.TextureManager.GetTextureInfo( "PreviousItem" );
            _botCountList.NextImageInfo = _game.TextureManager.GetTextureInfo( "NextItem" );
            _botCountList.ButtonSize = new Vector2( 0.5f, 0.5f );
            _botCountList.HelpText = "select the number of bots";
            // Both step directions go through the same handler, so any change to the count
            // re-applies slot visibility.
            _botCountList.IncreasedValue += new System.EventHandler( BotCountListChanged );
            _botCountList.DecreasedValue += new System.EventHandler( BotCountListChanged );
            // Focusing the count list clears the stats panel, because no single bot is selected
            // there.
            _botCountList.ControlGotFocus += new System.EventHandler( BotCountListControlGotFocus );

            // Details
            _botNameLabel.Position = new Vector2( -9.0f, 3.0f );
            _botNameLabel.Text = "";
            _botNameLabel.Font = _bitmapFont;
            _botNameLabel.FontSize = FontSize;
            _botNameLabel.Tint = CaptionColour;
            _botNameLabel.TextAlign = TextAlign.Centre;

            _accuracyLabel.Position = new Vector2( -9.5f, 2.0f );
            _accuracyLabel.Text = "accuracy";
            _accuracyLabel.Font = _bitmapFont;
            _accuracyLabel.FontSize = FontSize;
            _accuracyLabel.Tint = LabelColour;
            _accuracyLabel.TextAlign = TextAlign.CentreRight;
            _accuracySlider.Position = new Vector2( -8.5f, 2.0f );
            _accuracySlider.Tint = CaptionColour;
            _accuracySlider.Size = new Vector2( 5.0f, 0.5f );
            _accuracySlider.HelpText = "set the accuracy of the bot's attacks";

            _agilityLabel.Position = new Vector2( -9.5f, 1.0f );
            _agilityLabel.Text = "agility";
            _agilityLabel.Font = _bitmapFont;
            _agilityLabel.FontSize = FontSize;
            _agilityLabel.Tint = LabelColour;
            _agilityLabel.TextAlign = TextAlign.CentreRight;
            _agilitySlider.Position = new Vector2( -8.5f, 1.0f );
            _agilitySlider.Tint = CaptionColour;
            _agilitySlider.Size = new Vector2( 5.0f, 0.5f );
            _agilitySlider.HelpText = "set the agility of the bot's movement";

            _aggressionLabel.Position = new Vector2( -9.5f, 0.0f );
            _aggressionLabel.Text = "aggression";
            _aggressionLabel.Font = _bitmapFont;
            _aggressionLabel.FontSize = FontSize;
            _aggressionLabel.Tint = LabelColour;
            _aggressionLabel.TextAlign = TextAlign.CentreRight;
            _aggressionSlider.Position = new Vector2( -8.5f, 0.0f );
            _aggressionSlider.Tint = CaptionColour;
            _aggressionSlider.Size = new Vector2( 5.0f, 0.5f );
            _aggressionSlider.HelpText = "set the aggression of the bot's attacks";

            _intelligenceLabel.Position = new Vector2( -9.5f, -1.0f );
            _intelligenceLabel.Text = "intelligence";
            _intelligenceLabel.Font = _bitmapFont;
            _intelligenceLabel.FontSize = FontSize;
            _intelligenceLabel.Tint = LabelColour;
            _intelligenceLabel.TextAlign = TextAlign.CentreRight;
            _intelligenceSlider.Position = new Vector2( -8.5f, -1.0f );
            _intelligenceSlider.Tint = CaptionColour;
            _intelligenceSlider.Size = new Vector2( 5.0f, 0.5f );
            _intelligenceSlider.HelpText = "set the intelligence of the bot";

            // Starts the stats panel on the placeholder text with all sliders at zero.
            DisplayCurrentBotDetails( null );

            nextButton.Position = new Vector2( 0.0f, -5.0f );
            nextButton.Text = "next";
            nextButton.Click += new System.EventHandler( NextButtonClick );
            nextButton.Font = _bitmapFont;
            nextButton.FontSize = FontSize;
            nextButton.Tint = StandardColour;
            nextButton.TextAlign = TextAlign.Centre;
            nextButton.HelpText = "go to the next menu";
            nextButton.ControlGotFocus += new System.EventHandler( NextButtonControlGotFocus );

            // Tab indices 0 and 1 go to the next button and the count list, so the slot lists take
            // 2 to 5 in order. Their rows run from y 2 down to -1 in steps of 1.
            int tabIndex = 2;
            float y = 2f;
            for( int i = 0; i < MaxBots; ++i )
            {
                _botProfileList[i] = new ListControl( _game );
                _botProfileList[i].Position = new Vector2( 0.5f, y );
                _botProfileList[i].Font = _bitmapFont;
                _botProfileList[i].FontSize = FontSize;
                _botProfileList[i].Tint = StandardColour;
                _botProfileList[i].TextAlign = TextAlign.CentreLeft;
                _botProfileList[i].PreviousImageInfo = _game.TextureManager.GetTextureInfo( "PreviousItem" );
                _botProfileList[i].NextImageInfo = _game.TextureManager.GetTextureInfo( "NextItem" );
                _botProfileList[i].ButtonSize = new Vector2( 0.5f, 0.5f );
                _botProfileList[i].HelpText = "select a bots";
                _botProfileList[i].IncreasedValue += new System.EventHandler( BotProfileListChanged );
                _botProfileList[i].DecreasedValue += new System.EventHandler( BotProfileListChanged );
                // Options are added in the profile manager's order. DisplayCurrentBotDetails
                // relies on this, because it indexes Profiles by the list's selected index.
                foreach( BotProfile botProfile in _game.BotProfileManager.Profiles )
                {
                    _botProfileList[i].AddOption( botProfile.Name );
                }
                // Defaults each slot to the first profile, which SetControlValuesFromOptions may
                // then replace with the saved name.
                _botProfileList[i].SelectedIndex = 0;
                _botProfileList[i].ControlGotFocus += new System.EventHandler( BotProfileListControlGotFocus );
                AddControl( _botProfileList[i], tabIndex );
                ++tabIndex;
                y -= 1.0f;
            }

            // Labels and sliders are added with tab index -1, unlike the focusable lists and the
            // button.
            AddControl( botCountLabel, -1 );
            AddControl( _botNameLabel, -1 );
            AddControl( _accuracyLabel, -1 );
            AddControl( _agilityLabel, -1 );
            AddControl( _aggressionLabel, -1 );
            AddControl( _intelligenceLabel, -1 );
            AddControl( _accuracySlider, -1 );
            AddControl( _agilitySlider, -1 );
            AddControl( _aggressionSlider, -1 );
            AddControl( _intelligenceSlider, -1 );
            AddControl( nextButton, 0 );
            AddControl( _botCountList, 1 );
            // This runs only after all four profile lists exist, because it indexes slots 0 to 3.
            SetControlValuesFromOptions();
        }

        #endregion

        #region Menu Overrides

        /// <summary>
        /// The method that is called when the menu is added to the menu manager.
        /// </summary>
        protected override void OnAddedToManager()
        {
            // The range must be built first. ShowBotProfileLists parses the count list's selected
            // text, and that text only exists once options have been added and one selected.
            SetBotCountListRange();
            // Refilling on every add picks up the profile manager's current contents, then
            // restores the saved names.
            AddBotProfiles();
            ShowBotProfileLists();
        }

        /// <summary>
        /// The method that is called when the menu is 'quit'.
        /// </summary>
        /// <returns>True if the menu should quit, otherwise false.</returns>
        protected override bool OnBack()
        {
            Close();
            return true;
        }

        /// <summary>
        /// The method that is called when this menu is closed.
        /// </summary>
        public override void OnClosed()
        {
            // Saves the choices whenever the menu closes, so leaving with back keeps them too.
            SetEnvironmentSettings();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// An event handler called when the bot count list changes.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void BotCountListChanged( object sender, System.EventArgs e )
        {
            ShowBotProfileLists();
        }
        
        /// <summary>
        /// An event handler called when a bot profile list changes.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void BotProfileListChanged( object sender, System.EventArgs e )
        {
            // If the sender is not a ListControl, list is null and the panel shows the
            // placeholder.
            ListControl list = sender as ListControl;
            DisplayCurrentBotDetails( list );
        }
        
        /// <summary>
        /// A event handler called when the next button is clicked.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void NextButtonClick( object sender, System.EventArgs e )
        {
            // Saves the options before opening the team setup menu, so that menu sees the updated
            // bot and player counts.
            SetEnvironmentSettings();
            _menuManager.AddMenu( _menuManager.GetMenu( MenuType.TeamSetup ) );
        }

        /// <summary>
        /// An event handler called when the bot count list receives focus.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void BotCountListControlGotFocus( object sender, System.EventArgs e )
        {
            DisplayCurrentBotDetails( null );
        }

        /// <summary>
        /// An event handler called when a bot profile list receives focus.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void BotProfileListControlGotFocus( object sender, System.EventArgs e )
        {
            // Makes the detail labels and sliders visible before they are filled with the focused
            // profile.
            SetBotDetailsVisibility( true );
            ListControl list = sender as ListControl;
            DisplayCurrentBotDetails( list );
        }

        /// <summary>
        /// An event handler called when the next button receives focus.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void NextButtonControlGotFocus( object sender, System.EventArgs e )
        {
            DisplayCurrentBotDetails( null );
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Selects each slot's saved bot name by its text. Bot1 to Bot4 map to slots 0 to 3.
        /// </summary>
        void SetControlValuesFromOptions()
        {
            _botProfileList[0].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Bot1 );
            _botProfileList[1].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Bot2 );
            _botProfileList[2].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Bot3 );
            _botProfileList[3].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Bot4 );
        }

        /// <summary>
        /// Sets the game options object based on the current menu control values.
        /// </summary>
        void SetEnvironmentSettings()
        {
            // The count list's option text is the number itself, as added by SetBotCountListRange,
            // so parsing it gives the bot count.
            _game.EnvironmentSettings.GameOptions.BotCount = Convert.ToInt32( _botCountList.SelectedText );
            // PlayerCount is always derived as humans plus bots, so it is recomputed on every
            // save.
            _game.EnvironmentSettings.GameOptions.PlayerCount = _game.EnvironmentSettings.GameOptions.HumanCount + _game.EnvironmentSettings.GameOptions.BotCount;
            // All four slots are saved, including those hidden because they lie beyond the bot
            // count.
            _game.EnvironmentSettings.GameOptions.Bot1 = _botProfileList[0].SelectedText;
            _game.EnvironmentSettings.GameOptions.Bot2 = _botProfileList[1].SelectedText;
            _game.EnvironmentSettings.GameOptions.Bot3 = _botProfileList[2].SelectedText;
            _game.EnvironmentSettings.GameOptions.Bot4 = _botProfileList[3].SelectedText;
        }

        /// <summary>
        /// Sets the bot count list range based on the current settings.
        /// </summary>
        void SetBotCountListRange()
        {
            // Clears the old options first, so the range reflects the current human count each
            // time the menu is shown.
            _botCountList.ClearOptions();

            int minValue = 0;
            // The minimum bot count depends on the number of humans. With 0 humans at least 2 bots
            // are required, with 1 human at least 1, and with 2 or more none.
            switch( _game.EnvironmentSettings.GameOptions.HumanCount )
            {
                case 0:
                    minValue = 2;
                    break;
                case 1:
                    minValue = 1;
                    break;
                default:
                    minValue = 0;
                    break;
            }

            // The maximum fills the remaining player slots. For example, with one human and a
            // MaxPlayers of 4, the options are 1, 2 and 3.
            int maxValue = TeamManager.MaxPlayers - _game.EnvironmentSettings.GameOptions.HumanCount;
            for( int i = minValue; i <= maxValue; ++i )
            {
                _botCountList.AddOption( i );
            }

            int botCount = _game.EnvironmentSettings.GameOptions.BotCount;
            // The saved count is clamped into the range. For example, a stored 5 with a range of 1
            // to 3 becomes 3, and a stored 0 with a minimum of 2 becomes 2. When the minimum
            // exceeds the maximum, the outer Math.Min lets the maximum win.
            botCount = Math.Min( Math.Max( minValue, botCount ), maxValue );
            _botCountList.SetSelectedItemByText( botCount.ToString() );

            // If the clamped count's text matched no option and the selection is still -1, the
            // last option is selected instead.
            if( _botCountList.SelectedIndex == -1 )
            {
                _botCountList.SelectedIndex = _botCountList.Count - 1;
            }
        }

        /// <summary>
        /// Adds the bot profiles to the list controls from the bot profile manager.
        /// </summary>
        void AddBotProfiles()
        {
            // Each slot is cleared and refilled in the manager's order, keeping option indices
            // aligned with Profiles.
            for( int i = 0; i < MaxBots; ++i )
            {
                _botProfileList[i].ClearOptions();
                foreach( BotProfile botProfile in _game.BotProfileManager.Profiles )
                {
                    _botProfileList[i].AddOption( botProfile.Name );
                }
            }
            SetControlValuesFromOptions();
        }

        /// <summary>
        /// Shows all appropriate list controls for the given data.
        /// </summary>
        void ShowBotProfileLists()
        {
            // Only the first botCount slots are shown. For example, a count of 2 shows slots 0 and
            // 1 and hides 2 and 3.
            int botCount = Convert.ToInt32( _botCountList.SelectedText );
            for( int i = 0; i < MaxBots; ++i )
            {
                _botProfileList[i].Visible = i < botCount;
            }
        }

        /// <summary>
        /// Takes null to show the placeholder. Otherwise it reads the profile at the list's
        /// selected index, relying on the list's options matching Profiles one to one.
        /// </summary>
        void DisplayCurrentBotDetails( ListControl list )
        {
            // No list, or a list with nothing selected, resets the panel to "BOT STATS" with all
            // four sliders at zero.
            if( list == null || list.SelectedIndex == -1 )
            {
                _botNameLabel.Text = "BOT STATS";
                _accuracySlider.Value = 0;
                _agilitySlider.Value = 0;
                _aggressionSlider.Value = 0;
                _intelligenceSlider.Value = 0;
                return;
            }

            if( list.SelectedIndex != -1 )
            {
                BotProfile botProfile = _game.BotProfileManager.Profiles[list.SelectedIndex];
                _botNameLabel.Text = botProfile.Name;
                _accuracySlider.Value = botProfile.Accuracy;
                _agilitySlider.Value = botProfile.Agility;
                _aggressionSlider.Value = botProfile.Aggression;
                _intelligenceSlider.Value = botProfile.Intelligence;
            }
        }

        /// <summary>
        /// Shows or hides the whole stats panel: the name label plus all four label and slider
        /// pairs.
        /// </summary>
        void SetBotDetailsVisibility( bool visible )
        {
            _botNameLabel.Visible = visible;
            _accuracyLabel.Visible = visible;
            _accuracySlider.Visible = visible;
            _aggressionLabel.Visible = visible;
            _aggressionSlider.Visible = visible;
            _agilityLabel.Visible = visible;
            _agilitySlider.Visible = visible;
            _intelligenceLabel.Visible = visible;
            _intelligenceSlider.Visible = visible;
        }
        #endregion
    }
}
