/*
 * Menu of five preferences, each shown as a list control of option texts, plus a back button. List
 * positions map to settings in two ways. Vibration and camera map index 0 to false and any other
 * index to true. Animated menus, player info and player labels cast the index straight to and from
 * their enums, so each option order must follow that enum's numbering. Player info, player labels
 * and camera are written to the environment settings as soon as they change. Vibration and
 * animated menus are written only when back saves all five. All lists are loaded from the settings
 * at construction and each time the menu is added.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Sumo
{
    public class PreferencesMenu : Menu
    {
        private ListControl _vibrationList;

        private ListControl _animatedMenusList;

        private ListControl _playerInfoList;

        private ListControl _playerLabelInfoList;

        private ListControl _cameraList;

        public PreferencesMenu(SumoGame game, string title)
            : base(game, title)
        {
            var vibrationLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 5), Text = "vibration", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreRight };

            // Index 0 "no" and index 1 "yes" match the false and true written by SaveSettings.
            _vibrationList = new ListControl(_game) { Position = new Vector2(0.5f, 5), Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreLeft, PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem"), NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem"), ButtonSize = new Vector2(0.5f, 0.5f), HelpText = "toggle vibration for explosions on or off" };
            _vibrationList.AddOption("no");
            _vibrationList.AddOption("yes");
            _vibrationList.SelectedIndex = 0;

            var animatedMenusLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 4), Text = "animated menus", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreRight };

            _animatedMenusList = new ListControl(_game) { Position = new Vector2(0.5f, 4), Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreLeft, PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem"), NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem"), ButtonSize = new Vector2(0.5f, 0.5f), HelpText = "toggle animated menus on or off" };
            _animatedMenusList.AddOption("off");
            _animatedMenusList.AddOption("smooth");
            _animatedMenusList.AddOption("bounce");
            // The index is saved as (AnimateMenus)index; for example, "explode" at index 3 is
            // saved as (AnimateMenus)3. This order therefore has to match the enum's numbering.
            _animatedMenusList.AddOption("explode");
            // Each default index set in the constructor is replaced when SetValuesFromSettings
            // runs at the end of it.
            _animatedMenusList.SelectedIndex = 2;

            var playerInfoLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 3), Text = "show player info", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreRight };

            _playerInfoList = new ListControl(_game) { Position = new Vector2(0.5f, 3), Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreLeft, PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem"), NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem"), ButtonSize = new Vector2(0.5f, 0.5f), HelpText = "what information to display on the player's ship" };
            _playerInfoList.DecreasedValue += this.PlayerInfoListChanged;
            _playerInfoList.IncreasedValue += this.PlayerInfoListChanged;
            // The index is cast to PlayerInfo; for example, choosing "ammo" stores (PlayerInfo)2.
            _playerInfoList.AddOption("none");
            _playerInfoList.AddOption("health");
            _playerInfoList.AddOption("ammo");
            _playerInfoList.AddOption("health and ammo");
            _playerInfoList.SelectedIndex = 3;

            var playerLabelInfoLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 2), Text = "player labels", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreRight };

            _playerLabelInfoList = new ListControl(_game) { Position = new Vector2(0.5f, 2), Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreLeft, PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem"), NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem"), ButtonSize = new Vector2(0.5f, 0.5f), HelpText = "what information to display on the player's ship" };
            _playerLabelInfoList.DecreasedValue += this.PlayerLabelInfoListChanged;
            _playerLabelInfoList.IncreasedValue += this.PlayerLabelInfoListChanged;
            // The index is cast to PlayerLabelInfo. PositionLabel checks for None, Position and
            // PositionName, so this order is what makes those checks line up with the text shown
            // here.
            _playerLabelInfoList.AddOption("none");
            _playerLabelInfoList.AddOption("position");
            _playerLabelInfoList.AddOption("position and name");
            _playerLabelInfoList.SelectedIndex = 2;

            var cameraLabel = new LabelControl(_game) { Position = new Vector2(-0.5f, 1), Text = "camera", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreRight };

            _cameraList = new ListControl(_game) { Position = new Vector2(0.5f, 1), Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreLeft, PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem"), NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem"), ButtonSize = new Vector2(0.5f, 0.5f), HelpText = "the type of camera used to show the game action" };
            _cameraList.DecreasedValue += this.CameraListChanged;
            _cameraList.IncreasedValue += this.CameraListChanged;
            // Index 0 "fixed" maps to DynamicCamera false and index 1 "dynamic" maps to true.
            _cameraList.AddOption("fixed");
            _cameraList.AddOption("dynamic");
            _cameraList.SelectedIndex = 1;

            var backButton = new TextButtonControl(_game) { Position = new Vector2(0, -6), Text = "back", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "save changes and return to the previous menu" };
            backButton.Click += this.BackButtonClick;

            // Labels are added without an index. The lists get 1 to 5 from top to bottom, and the
            // back button gets 0.
            AddControl(vibrationLabel);
            AddControl(_vibrationList, 1);
            AddControl(animatedMenusLabel);
            AddControl(_animatedMenusList, 2);
            AddControl(playerInfoLabel);
            AddControl(_playerInfoList, 3);
            AddControl(playerLabelInfoLabel);
            AddControl(_playerLabelInfoList, 4);
            AddControl(cameraLabel);
            AddControl(_cameraList, 5);
            AddControl(backButton, 0);

            // Loads the stored settings into the lists, replacing the defaults chosen above.
            SetValuesFromSettings();
        }

        protected override void OnAddedToManager()
        {
            // Reloads on every add, so each showing reflects the current settings.
            SetValuesFromSettings();
        }

        /// <summary>
        /// SaveSettings runs before Close, so the two preferences that are not applied live are
        /// stored when leaving.
        /// </summary>
        protected override bool OnBack()
        {
            SaveSettings();

            Close();

            return true;
        }

        /// <summary>
        /// The camera choice is applied as soon as it changes. Any index other than 0 means
        /// dynamic.
        /// </summary>
        private void CameraListChanged(Object sender, EventArgs e)
        {
            if (_cameraList.SelectedIndex == 0)
            {
                _game.EnvironmentSettings.DynamicCamera = false;
            }
            else
            {
                _game.EnvironmentSettings.DynamicCamera = true;
            }
        }

        private void PlayerInfoListChanged(Object sender, EventArgs e)
        {
            // The index is cast without a range check. The four options cover indices 0 to 3.
            _game.EnvironmentSettings.PlayerInfo = (PlayerInfo)_playerInfoList.SelectedIndex;
        }

        private void PlayerLabelInfoListChanged(Object sender, EventArgs e)
        {
            _game.EnvironmentSettings.PlayerLabelInfo = (PlayerLabelInfo)_playerLabelInfoList.SelectedIndex;
        }

        private void BackButtonClick(Object sender, EventArgs e)
        {
            OnBack();
        }

        private void SetValuesFromSettings()
        {
            if (_game.EnvironmentSettings.Vibration == true)
            {
                _vibrationList.SelectedIndex = 1;
            }
            else
            {
                _vibrationList.SelectedIndex = 0;
            }

            // The enum's numeric value picks the option at that position; for example, an
            // AnimateMenus value of 2 selects "bounce".
            _animatedMenusList.SelectedIndex = (int)_game.EnvironmentSettings.AnimatedMenus;

            _playerInfoList.SelectedIndex = (int)_game.EnvironmentSettings.PlayerInfo;

            _playerLabelInfoList.SelectedIndex = (int)_game.EnvironmentSettings.PlayerLabelInfo;

            if (_game.EnvironmentSettings.DynamicCamera)
            {
                _cameraList.SelectedIndex = 1;
            }
            else
            {
                _cameraList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Writes all five preferences. This includes the three that the change handlers already
        /// applied, so the stored values always match the lists when the menu closes.
        /// </summary>
        private void SaveSettings()
        {
            // Only index 0 turns vibration off; any other index turns it on.
            if (_vibrationList.SelectedIndex == 0)
            {
                _game.EnvironmentSettings.Vibration = false;
            }
            else
            {
                _game.EnvironmentSettings.Vibration = true;
            }

            _game.EnvironmentSettings.AnimatedMenus = (AnimateMenus)_animatedMenusList.SelectedIndex;

            _game.EnvironmentSettings.PlayerInfo = (PlayerInfo)_playerInfoList.SelectedIndex;

            _game.EnvironmentSettings.PlayerLabelInfo = (PlayerLabelInfo)_playerLabelInfoList.SelectedIndex;

            if (_cameraList.SelectedIndex == 0)
            {
                _game.EnvironmentSettings.DynamicCamera = false;
            }
            else
            {
                _game.EnvironmentSettings.DynamicCamera = true;
            }
        }
    }
}
