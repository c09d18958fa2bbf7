/*
 * Lets one player pick a difficulty and a mission, shows that mission's rules and medal kill
 * targets, and then sets up and starts a single-player match. The constructor builds every control
 * once. OnAddedToManager fills the profile list and restores the last saved choices. The two list
 * handlers and OnUpdate keep the details and medal display in step with the current difficulty,
 * mission and primary profile. PlayButtonClick turns the chosen mission's options into player, bot
 * and team setup before handing control to the game. OnClosed writes the choices back to the
 * environment settings so they return the next time the menu opens.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    public class SinglePlayerMenu : Menu
    {
        /// <summary>
        /// Last primary profile seen by OnUpdate; comparing against it by reference is how a
        /// profile change is detected, and CompareMedals reads kill records from it.
        /// </summary>
        private PlayerProfile _playerProfile;
        private ListControl _profileList;
        /// <summary>
        /// Shows the titles of the Easy missions only; its index is then reused to pick the mission
        /// at the same position for Medium and Hard.
        /// </summary>
        private ListControl _missionList;
        /// <summary>
        /// Options are added in the order Easy, Medium, Hard, so SelectedIndex 0, 1, 2 is cast
        /// straight to the Difficulty enum elsewhere in this class; that cast relies on the enum
        /// using the same order and values.
        /// </summary>
        private ListControl _difficultyList;
		private LabelControl _orderIdLabel;
		private LabelControl _descriptionLabel;
		private LabelControl _primaryProfileLabel;
		private LabelControl _matchTimeValueLabel;
		private SliderControl _arenaSizeValue;
		private LabelControl _powerupsValueLabel;
		private LabelControl _ringoutValueLabel;
		private LabelControl _defaultWeaponTypeValueLabel;
		private LabelControl _punchDamageValueLabel;
		private LabelControl _teamKillsValueLabel;
		/// <summary>
		/// Red padlock beside the mission row, used only in trial mode; its Visible flag is also
		/// what PlayButtonClick checks to refuse a locked mission.
		/// </summary>
		private ImageControl _missionPadlock;
        private ImageControl _goldMedalImage;
        private ImageControl _silverMedalImage;
        private ImageControl _bronzeMedalImage;
        private LabelControl _goldKillsLabel;
        private LabelControl _silverKillsLabel;
        private LabelControl _bronzeKillsLabel;
        private LabelControl _playerKillsLabel;

        /// <summary>
        /// Builds each control and places it on the menu grid. Each caption is right-aligned at x
        /// -0.5 and its value is left-aligned at x 0.5, so the two meet at the centre line. Only
        /// controls passed to AddControl are shown on the menu.
        /// </summary>
        public SinglePlayerMenu(SumoGame game, string title)
            : base(game, title)
        {
            LabelControl profileNameCaptionLabel = new LabelControl(_game);
            _primaryProfileLabel = new LabelControl(_game);
            _profileList = new ListControl(_game);
            LabelControl missionCaptionLabel = new LabelControl(_game);
            _missionList = new ListControl(_game);
            LabelControl difficultyCaptionLabel = new LabelControl(_game);
            _difficultyList = new ListControl(_game);
            _descriptionLabel = new LabelControl(_game);
            _matchTimeValueLabel = new LabelControl(_game);
            _arenaSizeValue = new SliderControl(_game);
            _powerupsValueLabel = new LabelControl(_game);
            _ringoutValueLabel = new LabelControl(_game);
            _defaultWeaponTypeValueLabel = new LabelControl(_game);
            _punchDamageValueLabel = new LabelControl(_game);
            _teamKillsValueLabel = new LabelControl(_game);
            _playerKillsLabel = new LabelControl(_game);
            LabelControl matchTimeCaptionLabel = new LabelControl(_game);
            LabelControl arenaSizeCaptionLabel = new LabelControl(_game);
            LabelControl powerupsCaptionLabel = new LabelControl(_game);
            LabelControl ringoutCaptionLabel = new LabelControl(_game);
            LabelControl defaultWeaponTypeCaptionLabel = new LabelControl(_game);
            LabelControl punchingCaptionLabel = new LabelControl(_game);
            LabelControl teamKillsCaptionLabel = new LabelControl(_game);
            LabelControl medalsCaptionLabel = new LabelControl(_game);
            LabelControl killsCaptionLabel = new LabelControl(_game);
			TextButtonControl playButton = new TextButtonControl(_game);
			TextButtonControl backButton = new TextButtonControl(_game);
            _missionPadlock = new ImageControl(_game);
            _goldMedalImage = new ImageControl(_game);
            _silverMedalImage = new ImageControl(_game);
            _bronzeMedalImage = new ImageControl(_game);
            _goldKillsLabel = new LabelControl(_game);
            _silverKillsLabel = new LabelControl(_game);
            _bronzeKillsLabel = new LabelControl(_game);

            // The profile caption and the primary profile label share row y 5.5. OnUpdate
            // overwrites the label text with the primary gamertag on every update.
            profileNameCaptionLabel.Position = new Vector2(-0.5f, 5.5f);
            profileNameCaptionLabel.Text = "profile";
            profileNameCaptionLabel.Font = _bitmapFont;
            profileNameCaptionLabel.FontSize = Menu.FontSize;
            profileNameCaptionLabel.Tint = Menu.LabelColour;
            profileNameCaptionLabel.TextAlign = TextAlign.CentreRight;
            _primaryProfileLabel.Position = new Vector2(0.5f, 5.5f);
            _primaryProfileLabel.Text = "player1";
            _primaryProfileLabel.Font = _bitmapFont;
            _primaryProfileLabel.FontSize = Menu.FontSize;
            _primaryProfileLabel.Tint = Menu.CaptionColour;
            _primaryProfileLabel.TextAlign = TextAlign.CentreLeft;

            _profileList.Position = new Vector2(0.5f, 5.5f);
            _profileList.Font = _bitmapFont;
            _profileList.FontSize = Menu.FontSize;
            _profileList.Tint = Menu.StandardColour;
            _profileList.TextAlign = TextAlign.CentreLeft;
            _profileList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
            _profileList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
            _profileList.HelpText = "select the profile to use";
            _profileList.ButtonSize = new Vector2(0.5f, 0.5f);
            // Selects the first entry only when profiles exist, so an empty profile set leaves the
            // list without a selection.
            if (_game.PlayerProfileManager.Profiles.Count > 0)
            {
                _profileList.SelectedIndex = 0;
            }

            difficultyCaptionLabel.Position = new Vector2(-0.5f, 4.5f);
            difficultyCaptionLabel.Text = "difficulty";
            difficultyCaptionLabel.Font = _bitmapFont;
            difficultyCaptionLabel.FontSize = Menu.FontSize;
            difficultyCaptionLabel.Tint = Menu.LabelColour;
            difficultyCaptionLabel.TextAlign = TextAlign.CentreRight;
            _difficultyList.Position = new Vector2(0.5f, 4.5f);
            _difficultyList.Font = _bitmapFont;
            _difficultyList.FontSize = Menu.FontSize;
            _difficultyList.Tint = Menu.StandardColour;
            _difficultyList.TextAlign = TextAlign.CentreLeft;
            _difficultyList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
            _difficultyList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
            _difficultyList.HelpText = "select the profile to use";
            _difficultyList.ButtonSize = new Vector2(0.5f, 0.5f);
            // Both directions go to one handler, because any change of difficulty means a
            // different Mission object must be looked up and shown.
            _difficultyList.IncreasedValue += DifficultyListValueChanged;
            _difficultyList.DecreasedValue += DifficultyListValueChanged;
            _difficultyList.AddOption("Easy");
            _difficultyList.AddOption("Medium");
            _difficultyList.AddOption("Hard");
            // Easy is chosen first; SetControlValuesFromOptions later replaces this with the saved
            // difficulty.
            _difficultyList.SelectedIndex = 0;

            missionCaptionLabel.Position = new Vector2(-0.5f, 3.5f);
            missionCaptionLabel.Text = "mission";
            missionCaptionLabel.Font = _bitmapFont;
            missionCaptionLabel.FontSize = Menu.FontSize;
            missionCaptionLabel.Tint = Menu.LabelColour;
            missionCaptionLabel.TextAlign = TextAlign.CentreRight;
            _missionList.Position = new Vector2(0.5f, 3.5f);
            _missionList.Font = _bitmapFont;
            _missionList.FontSize = Menu.FontSize;
            _missionList.Tint = Menu.StandardColour;
            _missionList.TextAlign = TextAlign.CentreLeft;
            _missionList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
            _missionList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
            _missionList.ButtonSize = new Vector2(0.5f, 0.5f);

            _missionList.HelpText = "select the mission to play";
            // Stepping either way through missions refreshes the details, medal targets and
            // padlock through the same handler.
            _missionList.IncreasedValue += MissionListValueChanged;
            _missionList.DecreasedValue += MissionListValueChanged;
            
            // Selection is set only when the Easy set has missions, since the list is filled from
            // that set by AddMissions just below.
            if (_game.MissionManager.GetMissions(Difficulty.Easy).Count > 0)
            {
                _missionList.SelectedIndex = 0;
            }
            AddMissions();

            // Description sits alone on a centred row between the mission row and the rules block,
            // in the smaller font.
            _descriptionLabel.Position = new Vector2(0.0f, 2.15f);
            _descriptionLabel.Font = _bitmapFont;
            _descriptionLabel.FontSize = Menu.SmallFontSize;
            _descriptionLabel.Tint = Menu.CaptionColour;
            _descriptionLabel.TextAlign = TextAlign.Centre;

            // The rules block runs down from y 1.3 in steps of 0.7 (1.3, 0.6, -0.1, -0.8, -1.5,
            // -2.2, -2.9), one caption and value pair per row.
            matchTimeCaptionLabel.Position = new Vector2(-0.5f, 1.3f);
			matchTimeCaptionLabel.Text = "match time";
            matchTimeCaptionLabel.Font = _bitmapFont;
            matchTimeCaptionLabel.FontSize = Menu.SmallFontSize;
            matchTimeCaptionLabel.Tint = Menu.LabelColour;
            matchTimeCaptionLabel.TextAlign = TextAlign.CentreRight;
            _matchTimeValueLabel.Position = new Vector2(0.5f, 1.3f);
            _matchTimeValueLabel.Font = _bitmapFont;
            _matchTimeValueLabel.FontSize = Menu.SmallFontSize;
            _matchTimeValueLabel.Tint = Menu.CaptionColour;
            _matchTimeValueLabel.TextAlign = TextAlign.CentreLeft;

            arenaSizeCaptionLabel.Position = new Vector2(-0.5f, 0.6f);
			arenaSizeCaptionLabel.Text = "arena size";
            arenaSizeCaptionLabel.Font = _bitmapFont;
            arenaSizeCaptionLabel.FontSize = Menu.SmallFontSize;
            arenaSizeCaptionLabel.Tint = Menu.LabelColour;
            arenaSizeCaptionLabel.TextAlign = TextAlign.CentreRight;
            _arenaSizeValue.Position = new Vector2(0.5f, 0.6f);
			_arenaSizeValue.Tint = Menu.CaptionColour;
            // Arena size is shown as a slider instead of text; its height is half the small font
            // height so it lines up with the text rows.
            _arenaSizeValue.Size = new Vector2(5.0f, Menu.SmallFontSize.Y / 2.0f);

            powerupsCaptionLabel.Position = new Vector2(-0.5f, -0.1f);
			powerupsCaptionLabel.Text = "powerups";
            powerupsCaptionLabel.Font = _bitmapFont;
            powerupsCaptionLabel.FontSize = Menu.SmallFontSize;
            powerupsCaptionLabel.Tint = Menu.LabelColour;
            powerupsCaptionLabel.TextAlign = TextAlign.CentreRight;
            _powerupsValueLabel.Position = new Vector2(0.5f, -0.1f);
            _powerupsValueLabel.Font = _bitmapFont;
            _powerupsValueLabel.FontSize = Menu.SmallFontSize;
            _powerupsValueLabel.Tint = Menu.CaptionColour;
            _powerupsValueLabel.TextAlign = TextAlign.CentreLeft;

            ringoutCaptionLabel.Position = new Vector2(-0.5f, -0.8f);
			ringoutCaptionLabel.Text = "ringout behaviour";
            ringoutCaptionLabel.Font = _bitmapFont;
            ringoutCaptionLabel.FontSize = Menu.SmallFontSize;
            ringoutCaptionLabel.Tint = Menu.LabelColour;
            ringoutCaptionLabel.TextAlign = TextAlign.CentreRight;
            _ringoutValueLabel.Position = new Vector2(0.5f, -0.8f);
            _ringoutValueLabel.Font = _bitmapFont;
            _ringoutValueLabel.FontSize = Menu.SmallFontSize;
            _ringoutValueLabel.Tint = Menu.CaptionColour;
            _ringoutValueLabel.TextAlign = TextAlign.CentreLeft;

            defaultWeaponTypeCaptionLabel.Position = new Vector2(-0.5f, -1.5f);
            defaultWeaponTypeCaptionLabel.Text = "default weapon";
            defaultWeaponTypeCaptionLabel.Font = _bitmapFont;
            defaultWeaponTypeCaptionLabel.FontSize = Menu.SmallFontSize;
            defaultWeaponTypeCaptionLabel.Tint = Menu.LabelColour;
            defaultWeaponTypeCaptionLabel.TextAlign = TextAlign.CentreRight;
            _defaultWeaponTypeValueLabel.Position = new Vector2(0.5f, -1.5f);
            _defaultWeaponTypeValueLabel.Font = _bitmapFont;
            _defaultWeaponTypeValueLabel.FontSize = Menu.SmallFontSize;
            _defaultWeaponTypeValueLabel.Tint = Menu.CaptionColour;
            _defaultWeaponTypeValueLabel.TextAlign = TextAlign.CentreLeft;
            
            punchingCaptionLabel.Position = new Vector2(-0.5f, -2.2f);
            punchingCaptionLabel.Text = "punching";
            punchingCaptionLabel.Font = _bitmapFont;
            punchingCaptionLabel.FontSize = Menu.SmallFontSize;
            punchingCaptionLabel.Tint = Menu.LabelColour;
            punchingCaptionLabel.TextAlign = TextAlign.CentreRight;
            _punchDamageValueLabel.Position = new Vector2(0.5f, -2.2f);
            _punchDamageValueLabel.Font = _bitmapFont;
            _punchDamageValueLabel.FontSize = Menu.SmallFontSize;
            _punchDamageValueLabel.Tint = Menu.CaptionColour;
            _punchDamageValueLabel.TextAlign = TextAlign.CentreLeft;

            teamKillsCaptionLabel.Position = new Vector2(-0.5f, -2.9f);
            teamKillsCaptionLabel.Text = "team kills";
            teamKillsCaptionLabel.Font = _bitmapFont;
            teamKillsCaptionLabel.FontSize = Menu.SmallFontSize;
            teamKillsCaptionLabel.Tint = Menu.LabelColour;
            teamKillsCaptionLabel.TextAlign = TextAlign.CentreRight;
            _teamKillsValueLabel.Position = new Vector2(0.5f, -2.9f);
            _teamKillsValueLabel.Font = _bitmapFont;
            _teamKillsValueLabel.FontSize = Menu.SmallFontSize;
            _teamKillsValueLabel.Tint = Menu.CaptionColour;
            _teamKillsValueLabel.TextAlign = TextAlign.CentreLeft;

			// Play and back sit below the rules block, one full row apart.
			playButton.Position = new Vector2(0.0f, -5.0f);
			playButton.Text = "play";
			playButton.Click += PlayButtonClick;
			playButton.Font = _bitmapFont;
			playButton.FontSize = Menu.FontSize;
			playButton.Tint = Menu.StandardColour;
			playButton.TextAlign = TextAlign.Centre;
			playButton.HelpText = "start the game";

			backButton.Position = new Vector2(0.0f, -6.0f);
			backButton.Text = "back";
			backButton.Click += BackButtonClick;
			backButton.Font = _bitmapFont;
			backButton.FontSize = Menu.FontSize;
			backButton.Tint = Menu.StandardColour;
			backButton.TextAlign = TextAlign.Centre;
			backButton.HelpText = "return to the previous menu";

            // The padlock takes the mission caption's Y, so it lines up with the mission row, and
            // sits far to the left at x -4.4.
            _missionPadlock.TextureInfo = _game.TextureManager.GetTextureInfo("Padlock");
            _missionPadlock.Tint = Colour.Red;
            _missionPadlock.Size = new Vector2(0.8f);
            _missionPadlock.Position = new Vector2(-4.4f, missionCaptionLabel.Position.Y);

            // The second argument is -1 for display-only controls. The interactive controls get 1
            // to 4, in the top-to-bottom order difficulty, mission, play, back.
            AddControl(difficultyCaptionLabel, -1);
            AddControl(_difficultyList, 1);

            AddControl(missionCaptionLabel, -1);
            AddControl(_missionList, 2);
            AddControl(_descriptionLabel, -1);

            AddControl(matchTimeCaptionLabel, -1);
            AddControl(arenaSizeCaptionLabel, -1);
            AddControl(powerupsCaptionLabel, -1);
            AddControl(ringoutCaptionLabel, -1);
            AddControl(defaultWeaponTypeCaptionLabel, -1);
            AddControl(matchTimeCaptionLabel, -1);
            AddControl(punchingCaptionLabel, -1);
            AddControl(teamKillsCaptionLabel, -1);
            AddControl(_matchTimeValueLabel, -1);
            AddControl(_arenaSizeValue, -1);
            AddControl(_powerupsValueLabel, -1);
            AddControl(_ringoutValueLabel, -1);
            AddControl(_defaultWeaponTypeValueLabel, -1);
            AddControl(_punchDamageValueLabel, -1);
            AddControl(_teamKillsValueLabel, -1);

            AddControl(playButton, 3);
            AddControl(backButton, 4);

            // The padlock is added only in trial mode, so in a full game it is never part of the
            // menu.
            if (BaseGame.IsTrialMode)
            {
                AddControl(_missionPadlock, -1);
            }

            // All three medals use the same texture and differ only by tint. They stand in a row
            // at x -15 (bronze), -13 (silver) and -11 (gold), each with its kill target shown 1.5
            // below it.
            _goldMedalImage.TextureInfo = _game.TextureManager.GetTextureInfo("Medal1");
            _goldMedalImage.Tint = Colour.Yellow;
            _goldMedalImage.Size = new Vector2(2.0f);
            _goldMedalImage.Position = new Vector2(-11.0f, -1.5f);
            _goldKillsLabel.Position = new Vector2(-11.0f, -3.0f);
            _goldKillsLabel.Text = "0";
            _goldKillsLabel.Font = _bitmapFont;
            _goldKillsLabel.FontSize = Menu.SmallFontSize;
            _goldKillsLabel.Tint = Menu.CaptionColour;
            _goldKillsLabel.TextAlign = TextAlign.Centre;
            _silverMedalImage.TextureInfo = _game.TextureManager.GetTextureInfo("Medal1");
            _silverMedalImage.Tint = Colour.LightGrey;
            _silverMedalImage.Size = new Vector2(2.0f);
            _silverMedalImage.Position = new Vector2(-13.0f, -1.5f);
            _silverKillsLabel.Position = new Vector2(-13.0f, -3.0f);
            _silverKillsLabel.Text = "0";
            _silverKillsLabel.Font = _bitmapFont;
            _silverKillsLabel.FontSize = Menu.SmallFontSize;
            _silverKillsLabel.Tint = Menu.CaptionColour;
            _silverKillsLabel.TextAlign = TextAlign.Centre;
            _bronzeMedalImage.TextureInfo = _game.TextureManager.GetTextureInfo("Medal1");
            _bronzeMedalImage.Tint = Colour.Orange;
            _bronzeMedalImage.Size = new Vector2(2.0f);
            _bronzeMedalImage.Position = new Vector2(-15.0f, -1.5f);
            _bronzeKillsLabel.Position = new Vector2(-15.0f, -3.0f);
            _bronzeKillsLabel.Text = "0";
            _bronzeKillsLabel.Font = _bitmapFont;
            _bronzeKillsLabel.FontSize = Menu.SmallFontSize;
            _bronzeKillsLabel.Tint = Menu.CaptionColour;
            _bronzeKillsLabel.TextAlign = TextAlign.Centre;
            // The player's recorded kill count for the current mission sits above the medals, with
            // its caption at x -13.5 and the number at x -12.5.
            _playerKillsLabel.Position = new Vector2(-12.5f, 1.3f);
            _playerKillsLabel.Text = "0";
            _playerKillsLabel.Font = _bitmapFont;
            _playerKillsLabel.FontSize = Menu.SmallFontSize;
            _playerKillsLabel.Tint = Menu.CaptionColour;
            _playerKillsLabel.TextAlign = TextAlign.CentreLeft;
            killsCaptionLabel.Position = new Vector2(-13.5f, 1.3f);
            killsCaptionLabel.Text = "kills";
            killsCaptionLabel.Font = _bitmapFont;
            killsCaptionLabel.FontSize = Menu.SmallFontSize;
            killsCaptionLabel.Tint = Menu.LabelColour;
            killsCaptionLabel.TextAlign = TextAlign.CentreRight;
            
            medalsCaptionLabel.Position = new Vector2(-13.0f, -0.1f);
            medalsCaptionLabel.Text = "MEDALS";
            medalsCaptionLabel.Font = _bitmapFont;
            medalsCaptionLabel.FontSize = Menu.SmallFontSize;
            medalsCaptionLabel.Tint = Menu.LabelColour;
            medalsCaptionLabel.TextAlign = TextAlign.Centre;

            AddControl(_goldMedalImage, -1);
            AddControl(_silverMedalImage, -1);
            AddControl(_bronzeMedalImage, -1);
            AddControl(_goldKillsLabel, -1);
            AddControl(_silverKillsLabel, -1);
            AddControl(_bronzeKillsLabel, -1);
            AddControl(_playerKillsLabel, -1);
            AddControl(killsCaptionLabel, -1);
            AddControl(medalsCaptionLabel, -1);
            
        }

        /// <summary>
        /// Fills the profile list before restoring the saved options, so that the saved profile
        /// name can be matched against options that already exist.
        /// </summary>
        protected override void OnAddedToManager()
        {
            AddProfiles();
            SetControlValuesFromOptions();
        }

		/// <summary>
		/// Runs on each update of the menu. It keeps the profile label and the padlock in line with
		/// the current game state and redraws the medals when the primary profile changes.
		/// </summary>
		protected override void OnUpdate()
		{
            // Outside trial mode the padlock is forced hidden on every update. This also keeps the
            // play button from treating any mission as locked.
            if (BaseGame.IsTrialMode == false)
            {
                _missionPadlock.Visible = false;
            }

			_primaryProfileLabel.Text = _game.PrimaryGamertag;

            // if the primary profile has changed
            if (_playerProfile != _game.PrimaryPlayerProfile)
            {
                _playerProfile = _game.PrimaryPlayerProfile;

                Difficulty difficulty = (Difficulty)_difficultyList.SelectedIndex;
                // Uses the mission list index within the selected difficulty's missions, as
                // DisplayCurrentMissionDetails does.
                Mission mission = _game.MissionManager.GetMissions(difficulty)[_missionList.SelectedIndex];
                CompareMedals(mission);
            }
		}

        // -----------------------------------------------------------------------------
        #region Event Handling

        private void PlayButtonClick(object sender, EventArgs e)
        {
            // The padlock is visible only in trial mode on a mission past index 3, so this stops
            // play and shows the locked-feature menu instead.
            if (_missionPadlock.Visible)
            {
                _game.ShowFeatureLockedMenu("mission '" + _missionList.SelectedText + "' is not available in trial mode.");
                return;
            }

            // Makes the chosen difficulty and mission index current in the mission manager, then
            // reads the resulting mission back from CurrentMission.
            _game.MissionManager.SetMissionId((Difficulty)_difficultyList.SelectedIndex, _missionList.SelectedIndex);
            Mission mission = _game.MissionManager.CurrentMission;
            // Total players are human plus bot counts; for example 1 human and 3 bots gives 4,
            // which is also copied to the game's PlayerCount.
            mission.GameOptions.PlayerCount = mission.GameOptions.HumanCount + mission.GameOptions.BotCount;
            _game.PlayerCount = mission.GameOptions.PlayerCount;
            // Matches the human player's profile by name against the primary profile label text,
            // which OnUpdate sets from the primary gamertag. If no profile has that name, Find
            // yields null and player 0 has no profile.
            _game.GetPlayer(0).Profile = _game.PlayerProfileManager.Profiles.Find(
                delegate(PlayerProfile profile)
                {
                    return profile.Name == _primaryProfileLabel.Text;
                });
            // A mouse-driven menu has no controller of its own, so the first player index is used.
            // Otherwise the controller that drives the menu becomes player 0's input.
            if (_game.MenuManager.PrimaryNavigation == ControlType.Mouse)
            {
                _game.GetPlayer(0).PlayerIndex = PlayerIndex.One;
            }
            else
            {
		        _game.GetPlayer(0).PlayerIndex = (PlayerIndex)_game.MenuManager.PrimaryControllerId;
            }
            // Player 0 is the human, so any bot profile left from an earlier match is removed.
            // Slots 1 to 3 lose any human profile and are given the bots named Bot1, Bot2 and Bot3
            // by the mission.
            _game.GetPlayer(0).BotProfile = null;
            _game.GetPlayer(1).Profile = null;
            _game.GetPlayer(2).Profile = null;
            _game.GetPlayer(3).Profile = null;
            _game.GetPlayer(1).BotProfile = _game.BotProfileManager.Profiles.Find(
                delegate(BotProfile botProfile)
                {
                    return botProfile.Name == mission.GameOptions.Bot1;
                });
            _game.GetPlayer(2).BotProfile = _game.BotProfileManager.Profiles.Find(
                delegate(BotProfile botProfile)
                {
                    return botProfile.Name == mission.GameOptions.Bot2;
                });
            _game.GetPlayer(3).BotProfile = _game.BotProfileManager.Profiles.Find(
                delegate(BotProfile botProfile)
                {
                    return botProfile.Name == mission.GameOptions.Bot3;
                });
            // Stores the display name of the human player in the mission options, after the
            // profile above has been assigned.
            mission.GameOptions.Player1 = _game.GetPlayer(0).ProfileDisplayName;

			// Clears all team memberships first, so players from a previous match don't remain in
			// the wrong teams. The human always joins Team1Id; a team id of -1 for slots 2 to 4
			// leaves that player without a team.
			_game.TeamManager.RemoveTeamMembers();
			_game.TeamManager.Teams[mission.GameOptions.Team1Id].AddPlayer(_game.GetPlayer(0));
			if (mission.GameOptions.Team2Id != -1)
			{
				_game.TeamManager.Teams[mission.GameOptions.Team2Id].AddPlayer(_game.GetPlayer(1));
			}
			if (mission.GameOptions.Team3Id != -1)
			{
				_game.TeamManager.Teams[mission.GameOptions.Team3Id].AddPlayer(_game.GetPlayer(2));
			}
			if (mission.GameOptions.Team4Id != -1)
			{
				_game.TeamManager.Teams[mission.GameOptions.Team4Id].AddPlayer(_game.GetPlayer(3));
			}
        
            // The human's control type follows the way the menu was navigated. Menus are then
            // closed and the style set before BeginGame, and demo recording starts only after the
            // game has begun.
            _game.GetPlayer(0).ControlType = this.MenuManager.PrimaryNavigation;
            _menuManager.CloseAllMenus();
            _game.PlayerStyle = PlayerStyle.SinglePlayer;
			_game.BeginGame();
            _game.DemoRecorder.Record();
        }

        /// <summary>
        /// Saving on close means the choices are kept whichever way the menu closes, by the back
        /// button or otherwise.
        /// </summary>
        public override void OnClosed()
        {
            SaveOptions();
        }

        /// <summary>
        /// The profile and mission are stored by their display text and the difficulty by its index
        /// cast to Difficulty. SetControlValuesFromOptions restores them in the same forms.
        /// </summary>
        private void SaveOptions()
        {
            _game.EnvironmentSettings.GameOptions.SinglePlayerProfile = _profileList.SelectedText;
            _game.EnvironmentSettings.GameOptions.MissionName = _missionList.SelectedText;
            _game.EnvironmentSettings.Player1Difficulty = (Difficulty)_difficultyList.SelectedIndex;
        }

        /// <summary>
        /// Returns true to report the back action as handled once the menu has closed itself.
        /// </summary>
        protected override bool OnBack()
        {
            Close();
            return true;
        }

        /// <summary>
        /// Changing difficulty keeps the same mission index but switches to that difficulty's
        /// mission, so its details, medal targets and kill comparison are shown again.
        /// </summary>
        private void DifficultyListValueChanged(object sender, EventArgs e)
        {
            DisplayCurrentMissionDetails();
        }

        private void MissionListValueChanged(object sender, EventArgs e)
        {
            DisplayCurrentMissionDetails();
        }

        private void BackButtonClick(object sender, EventArgs e)
        {
            OnBack();
        }

        #endregion

        // -----------------------------------------------------------------------------
        #region Implementation

        private void CompareMedals(Mission mission)
        {
            // Without a mission or a primary profile there are no kills to compare, so the medals
            // and kill label keep their previous state.
            if (mission == null || _playerProfile == null)
            {
                return;
            }

            int playerKills = 0;
            // Each difficulty keeps its own per-mission kill array on the profile, indexed by the
            // same mission list position used to pick the mission.
            switch ((Difficulty)_difficultyList.SelectedIndex)
            {
                case Difficulty.Easy:
                    playerKills = _playerProfile.EasyKills[_missionList.SelectedIndex];
                    break;
                case Difficulty.Medium:
                    playerKills = _playerProfile.MediumKills[_missionList.SelectedIndex];
                    break;
                case Difficulty.Hard:
                    playerKills = _playerProfile.HardKills[_missionList.SelectedIndex];
                    break;
            }

            if (playerKills >= mission.BronzeMedal)
            {
                _bronzeMedalImage.Tint.A = 1.0f;
            }
            else
            {
                _bronzeMedalImage.Tint.A = 0.15f;
            }

            if (playerKills >= mission.SilverMedal)
            {
                _silverMedalImage.Tint.A = 1.0f;
            }
            else
            {
                _silverMedalImage.Tint.A = 0.15f;
            }

            if (playerKills >= mission.GoldMedal)
            {
                _goldMedalImage.Tint.A = 1.0f;
            }
            else
            {
                _goldMedalImage.Tint.A = 0.15f;
            }
            _playerKillsLabel.Text = playerKills.ToString();
        }

        /// <summary>
        /// Restores the profile, mission and difficulty saved by SaveOptions. The profile and
        /// mission are matched by text, and the difficulty is set by index. Then the details for
        /// that combination are redrawn.
        /// </summary>
        private void SetControlValuesFromOptions()
        {
            _profileList.SetSelectedItemByText(_game.EnvironmentSettings.GameOptions.SinglePlayerProfile);
            _missionList.SetSelectedItemByText(_game.EnvironmentSettings.GameOptions.MissionName);
            _difficultyList.SelectedIndex = (int)_game.EnvironmentSettings.Player1Difficulty;
            DisplayCurrentMissionDetails();
        }

        /// <summary>
        /// Rebuilds the profile options from the profile manager and tries to keep the earlier
        /// position. An index past the new end is clamped to the last entry: for example, index 3
        /// with only two profiles becomes 1. An index of -1 (nothing selected) becomes 0.
        /// </summary>
        private void AddProfiles()
        {
            int selectedIndex = _profileList.SelectedIndex;
            _profileList.ClearOptions();
            foreach (PlayerProfile playerProfile in _game.PlayerProfileManager.Profiles)
            {
                _profileList.AddOption(playerProfile.Name);
            }

            if (selectedIndex > _profileList.Count - 1)
            {
                selectedIndex = _profileList.Count - 1;
            }
            else if (selectedIndex == -1)
            {
                selectedIndex = 0;
            }
            _profileList.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Only Easy titles are listed. Medium and Hard missions are reached by the same index, so
        /// their sets must have at least as many entries as the Easy set for every listed position
        /// to resolve.
        /// </summary>
        private void AddMissions()
        {
            foreach (Mission mission in _game.MissionManager.GetMissions(Difficulty.Easy))
            {
                _missionList.AddOption(mission.Title);
            }
        }

        /// <summary>
        /// Looks up the mission at the current list index for the selected difficulty and writes
        /// each rule into its value label. It then updates the padlock and medal targets and
        /// finally calls CompareMedals for the kill comparison.
        /// </summary>
        private void DisplayCurrentMissionDetails()
        {
            Difficulty difficulty = (Difficulty)_difficultyList.SelectedIndex;
            Mission mission = _game.MissionManager.GetMissions(difficulty)[_missionList.SelectedIndex];
            _descriptionLabel.Text = mission.Description;
            _matchTimeValueLabel.Text = mission.GameOptions.GameRules.MatchTime.ToString();
            _arenaSizeValue.Value = mission.GameOptions.GameRules.ArenaSize;

            // A spawn count below 1 means no powerups. Otherwise the count, frequency and maximum
            // are combined: for example 2, 10 and 4 give "spawn 2, every 10 seconds, max 4".
            if (mission.GameOptions.GameRules.SpawnPowerups < 1)
            {
                _powerupsValueLabel.Text = "none";
            }
            else
            {
                _powerupsValueLabel.Text = string.Format("spawn {0}, every {1} seconds, max {2}",
                                       mission.GameOptions.GameRules.SpawnPowerups.ToString(),
                                       mission.GameOptions.GameRules.PowerupFrequency.ToString(),
                                       mission.GameOptions.GameRules.MaxPowerups.ToString());
            }
            _defaultWeaponTypeValueLabel.Text = mission.GameOptions.GameRules.DefaultWeaponType.ToString();
            // Each known punch setting maps to fixed text; any other value leaves the label
            // showing the previous mission's text.
            switch (mission.GameOptions.GameRules.PunchDamage)
            {
                case PunchDamage.Disabled:
                    _punchDamageValueLabel.Text = "disabled";
                    break;
                case PunchDamage.NoDamage:
                    _punchDamageValueLabel.Text = "no damage";
                    break;
                case PunchDamage.HalfDamage:
                    _punchDamageValueLabel.Text = "half damage";
                    break;
                case PunchDamage.NormalDamage:
                    _punchDamageValueLabel.Text = "normal damage";
                    break;
                case PunchDamage.DoubleDamage:
                    _punchDamageValueLabel.Text = "double damage";
                    break;
            }
            // Only bounce and explode are mapped; any other ringout value leaves the earlier text
            // in place.
            switch (mission.GameOptions.GameRules.RingoutBehaviour)
            {
                case RingoutBehaviour.Bounce:
                    _ringoutValueLabel.Text = "bounce";
                    break;
                case RingoutBehaviour.Explode:
                    _ringoutValueLabel.Text = "explode";
                    break;
            }
            if (mission.GameOptions.GameRules.TeamKills)
            {
                _teamKillsValueLabel.Text = "yes";
            }
            else
            {
                _teamKillsValueLabel.Text = "no";
            }

			// In trial mode the first four missions, at indexes 0 to 3, are open. Index 4, the
			// fifth mission, and every later one show the padlock.
			_missionPadlock.Visible = BaseGame.IsTrialMode && _missionList.SelectedIndex > 3;

            // The kill targets are shown under their medals before CompareMedals uses the same
            // thresholds to choose each medal's opacity.
            _goldKillsLabel.Text = mission.GoldMedal.ToString();
            _silverKillsLabel.Text = mission.SilverMedal.ToString();
            _bronzeKillsLabel.Text = mission.BronzeMedal.ToString();

            CompareMedals(mission);
        }

        #endregion
    }
}
