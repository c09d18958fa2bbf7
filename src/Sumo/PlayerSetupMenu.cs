using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Sumo
{
    /// <summary>
    /// Represents the menu for the player setup menu.
    /// </summary>
    public class PlayerSetupMenu : Menu
    {
        /// <summary>
        /// One preview image is shared by all four lists. It shows the ship of whichever list last
        /// gained focus or changed value.
        /// </summary>
        readonly ImageControl _shipImage;
        /// <summary>
        /// Always four entries, one per player slot. Index i pairs with Player{i+1} and Ship{i+1}
        /// in GameOptions. Slots beyond PlayerCount stay in the list but are hidden.
        /// </summary>
        readonly List<LabelControl> _profileLabels = new List<LabelControl>( TeamManager.MaxPlayers );
        readonly List<ListControl> _shipLists = new List<ListControl>( TeamManager.MaxPlayers );

        public PlayerSetupMenu( SumoGame game, string title )
            : base( game, title )
        {
            _shipImage = new ImageControl( _game );

            var nextButton = new TextButtonControl( _game );
            var backButton = new TextButtonControl( _game );

            Vector2 profileLabelPosition = new Vector2( -3.5f, 3.0f );
            Vector2 shipListPosition = new Vector2( -2.5f, 3.0f );
            // Tab indices 0 and 1 belong to the next and back buttons, so the ship lists take 2 to
            // 5 from top to bottom.
            int tabIndex = 2;

            for( int i = 0; i < TeamManager.MaxPlayers; ++i )
            {
                _profileLabels.Add( new LabelControl( _game ) );
                _profileLabels[i].Position = profileLabelPosition;
                _profileLabels[i].Text = string.Empty;
                _profileLabels[i].Font = _bitmapFont;
                _profileLabels[i].FontSize = FontSize;
                _profileLabels[i].Tint = LabelColour;
                _profileLabels[i].TextAlign = TextAlign.CentreRight;
                // Tab index -1 is used here for every display-only control (labels and the preview
                // image).
                AddControl( _profileLabels[i], -1 );

                _shipLists.Add( new ListControl( _game ) );
                _shipLists[i].Position = shipListPosition;
                _shipLists[i].Font = _bitmapFont;
                _shipLists[i].FontSize = FontSize;
                _shipLists[i].Tint = StandardColour;
                _shipLists[i].TextAlign = TextAlign.CentreLeft;
                _shipLists[i].PreviousImageInfo = _game.TextureManager.GetTextureInfo( "PreviousItem" );
                _shipLists[i].NextImageInfo = _game.TextureManager.GetTextureInfo( "NextItem" );
                _shipLists[i].ButtonSize = new Vector2( 0.5f, 0.5f );
                _shipLists[i].HelpText = "select the player's ship";
                // Each list gets its own handler because the handler must know which list to
                // preview, and EventHandler passes no index.
                switch( i )
                {
                    case 0:
                        _shipLists[i].ControlGotFocus += new System.EventHandler( ShipList1Changed );
                        _shipLists[i].DecreasedValue += new System.EventHandler( ShipList1Changed );
                        _shipLists[i].IncreasedValue += new System.EventHandler( ShipList1Changed );
                        break;
                    case 1:
                        _shipLists[i].ControlGotFocus += new System.EventHandler( ShipList2Changed );
                        _shipLists[i].DecreasedValue += new System.EventHandler( ShipList2Changed );
                        _shipLists[i].IncreasedValue += new System.EventHandler( ShipList2Changed );
                        break;
                    case 2:
                        _shipLists[i].ControlGotFocus += new System.EventHandler( ShipList3Changed );
                        _shipLists[i].DecreasedValue += new System.EventHandler( ShipList3Changed );
                        _shipLists[i].IncreasedValue += new System.EventHandler( ShipList3Changed );
                        break;
                    case 3:
                        _shipLists[i].ControlGotFocus += new System.EventHandler( ShipList4Changed );
                        _shipLists[i].DecreasedValue += new System.EventHandler( ShipList4Changed );
                        _shipLists[i].IncreasedValue += new System.EventHandler( ShipList4Changed );
                        break;
                }

                // Options are added in DataManager.ShipList order. GetShipTextureInfo relies on
                // this to use SelectedIndex directly as a ShipList index, so keep both in the same
                // order.
                foreach( ShipData ship in _game.DataManager.ShipList )
                {
                    _shipLists[i].AddOption( ship.Name );
                }
                // Selects a starting item so the preview below has an index to read before saved
                // options are applied. This assumes ShipList has at least one ship.
                _shipLists[i].SelectedIndex = 0;
                AddControl( _shipLists[i], tabIndex );
                profileLabelPosition.Y -= 1.0f;
                shipListPosition.Y -= 1.0f;
                ++tabIndex;
            }

            _shipImage.Size = new Vector2( 4.0f, 4.0f );
            // The preview starts on the first player's ship.
            _shipImage.TextureInfo = GetShipTextureInfo( 0 );
            _shipImage.Position = new Vector2( 6.0f, 1.5f );
            _shipImage.Tint = StandardColour;

            nextButton.Position = new Vector2( 0.0f, -5.0f );
            nextButton.Text = "next";
            nextButton.Click += new System.EventHandler( NextButtonClick );
            nextButton.Font = _bitmapFont;
            nextButton.FontSize = FontSize;
            nextButton.Tint = StandardColour;
            nextButton.TextAlign = TextAlign.Centre;
            nextButton.HelpText = "go to the next menu";

            backButton.Position = new Vector2( 0.0f, -6.0f );
            backButton.Text = "back";
            backButton.Click += new System.EventHandler( BackButtonClick );
            backButton.Font = _bitmapFont;
            backButton.FontSize = FontSize;
            backButton.Tint = StandardColour;
            backButton.TextAlign = TextAlign.Centre;
            backButton.HelpText = "return to the previous menu";

            AddControl( _shipImage, -1 );
            AddControl( nextButton, 0 );
            AddControl( backButton, 1 );
            // Saved ships are applied here and again each time the menu is added, because the
            // options can change between visits.
            SetControlValuesFromOptions();
        }

        #region Menu Overrides

        /// <summary>
        /// The method that is called when the menu is added to the menu manager.
        /// </summary>
        protected override void OnAddedToManager()
        {
            // Profile names are refreshed every time the menu is shown, since earlier menus may
            // have changed them.
            _profileLabels[0].Text = _game.EnvironmentSettings.GameOptions.Player1;
            _profileLabels[1].Text = _game.EnvironmentSettings.GameOptions.Player2;
            _profileLabels[2].Text = _game.EnvironmentSettings.GameOptions.Player3;
            _profileLabels[3].Text = _game.EnvironmentSettings.GameOptions.Player4;
            for( int i = 0; i < _profileLabels.Count; ++i )
            {
                // Only the first PlayerCount rows are shown. Hidden lists keep their selections
                // and are still written back by SetEnvironmentSettings.
                if( i < _game.EnvironmentSettings.GameOptions.PlayerCount )
                {
                    _profileLabels[i].Visible = true;
                    _shipLists[i].Visible = true;
                }
                else
                {
                    _profileLabels[i].Visible = false;
                    _shipLists[i].Visible = false;
                }
            }

            SetControlValuesFromOptions();
        }

        /// <summary>
        /// The method that is called when the menu is 'quit'.
        /// </summary>
        /// <returns>True if the menu should quit, otherwise false.</returns>
        protected override bool OnBack()
        {
            // Going back also saves the selections, so both exits keep what was chosen.
            SetEnvironmentSettings();
            Close();
            return true;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// A event handler called when the shiplist changes.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void ShipList1Changed( object sender, System.EventArgs e )
        {
            _shipImage.TextureInfo = GetShipTextureInfo( 0 );
        }

        /// <summary>
        /// A event handler called when the shiplist changes.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void ShipList2Changed( object sender, System.EventArgs e )
        {
            _shipImage.TextureInfo = GetShipTextureInfo( 1 );
        }

        /// <summary>
        /// A event handler called when the shiplist changes.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void ShipList3Changed( object sender, System.EventArgs e )
        {
            _shipImage.TextureInfo = GetShipTextureInfo( 2 );
        }

        /// <summary>
        /// A event handler called when the shiplist changes.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void ShipList4Changed( object sender, System.EventArgs e )
        {
            _shipImage.TextureInfo = GetShipTextureInfo( 3 );
        }

        /// <summary>
        /// A event handler called when the next button is clicked.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        void NextButtonClick( object sender, System.EventArgs e )
        {
            SetEnvironmentSettings();
            // Choices are saved before the game options menu opens so it sees the current ships.
            _menuManager.AddMenu( _menuManager.GetMenu( MenuType.GameOptions ) );
        }

        /// <summary>
        /// Called when the back button is clicked.
        /// </summary>
        /// <param name="sender">The origin of the event.</param>
        /// <param name="e">Unused.</param>
        void BackButtonClick( object sender, System.EventArgs e )
        {
            OnBack();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Retrieves the texture info for a ship for a given profile.
        /// </summary>
        /// <param name="shipListId">The index of the ship list.</param>
        /// <returns>The texture info of the ship.</returns>
        TextureInfo GetShipTextureInfo( int shipListId )
        {
            // The list's SelectedIndex indexes ShipList directly, because options were added in
            // ShipList order.
            return _game.TextureManager.GetTextureInfo( _game.DataManager.ShipList[_shipLists[shipListId].SelectedIndex].TextureAsset );
        }

        /// <summary>
        /// Sets the control values based on the current game options object.
        /// </summary>
        void SetControlValuesFromOptions()
        {
            // Lists are matched by ship name rather than by index.
            _shipLists[0].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Ship1 );
            _shipLists[1].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Ship2 );
            _shipLists[2].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Ship3 );
            _shipLists[3].SetSelectedItemByText( _game.EnvironmentSettings.GameOptions.Ship4 );
            _shipImage.TextureInfo = GetShipTextureInfo( 0 );
        }

        /// <summary>
        /// Sets the game options object based on the current menu control values.
        /// </summary>
        void SetEnvironmentSettings()
        {
            // All four slots are written, including rows hidden by the current player count.
            _game.EnvironmentSettings.GameOptions.Ship1 = _shipLists[0].SelectedText;
            _game.EnvironmentSettings.GameOptions.Ship2 = _shipLists[1].SelectedText;
            _game.EnvironmentSettings.GameOptions.Ship3 = _shipLists[2].SelectedText;
            _game.EnvironmentSettings.GameOptions.Ship4 = _shipLists[3].SelectedText;
        }

        #endregion
    }
}
