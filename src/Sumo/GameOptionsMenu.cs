/*
 * Lets the player edit the match rules, then starts a multiplayer game from them. The constructor
 * builds one label and one control per rule and finishes by loading the stored GameRules into the
 * controls. SetControlValuesFromOptions and SaveOptions are exact inverses that map each control's
 * selected index to and from a GameRules field. Both the back action and play call SaveOptions.
 * Play then packs the chosen human players and bots into consecutive player slots, handing out
 * gamepad indices through the _padUsed array, assigns teams, and begins the game.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
  /// <summary>
  /// A class representing the game options menu
  /// </summary>
  public class GameOptionsMenu : Menu
  {
    /// <summary>
    /// List controls whose SelectedIndex, not option text, is what gets converted to and from the
    /// GameRules fields.
    /// </summary>
    private ListControl _matchTimeList;
    /// <summary>
    /// The slider's Value is copied straight to and from GameRules.ArenaSize with no conversion.
    /// </summary>
    private SliderControl _arenaSizeSlider;
    private ListControl _powerupsList;
    private ListControl _maxPowerupsList;
    private ListControl _powerupsFrequencyList;
    private ListControl _ringoutBehaviourList;
    private ListControl _defaultWeaponList;
    private ListControl _punchDamageList;
    private ListControl _teamKillsList;

    /// <summary>
    /// Used to track the gamepads in use as players are added
    /// </summary>
    private bool[] _padUsed = new bool[4];

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="game">The SumoGame object representing the current game</param>
    /// <param name="title">The menu title</param>
    public GameOptionsMenu(SumoGame game, string title) : base(game, title)
    {
      // Each rule is a row: a right-aligned label at x -0.5 and a left-aligned control at x 0.5,
      // so the two meet at the centre. Rows step down one unit from y 5 to y -3, with play and
      // back below them.
      var matchTimeLabel = new LabelControl(_game);
      _matchTimeList = new ListControl(_game);
      var arenaSizeLabel = new LabelControl(_game);
      _arenaSizeSlider = new SliderControl(_game);
      var powerupsLabel = new LabelControl(_game);
      _powerupsList = new ListControl(_game);
      var maxPowerupsLabel = new LabelControl(_game);
      _maxPowerupsList = new ListControl(_game);
      var powerupsFrequencyLabel = new LabelControl(_game);
      _powerupsFrequencyList = new ListControl(_game);
      var ringoutBehaviourLabel = new LabelControl(_game);
      _ringoutBehaviourList = new ListControl(_game);
      var defaultWeaponLabel = new LabelControl(_game);
      _defaultWeaponList = new ListControl(_game);
      var punchingLabel = new LabelControl(_game);
      _punchDamageList = new ListControl(_game);
      var teamKillsLabel = new LabelControl(_game);
      _teamKillsList = new ListControl(_game);
      var playButton = new TextButtonControl(_game);
      var backButton = new TextButtonControl(_game);

      matchTimeLabel.Position = new Vector2(-0.5f, 5f);
      matchTimeLabel.Text = "match time - minutes";
      matchTimeLabel.Font = _bitmapFont;
      matchTimeLabel.FontSize = FontSize;
      matchTimeLabel.Tint = LabelColour;
      matchTimeLabel.TextAlign = TextAlign.CentreRight;

      _matchTimeList.Position = new Vector2(0.5f, 5f);
      _matchTimeList.Font = _bitmapFont;
      _matchTimeList.FontSize = FontSize;
      _matchTimeList.Tint = StandardColour;
      _matchTimeList.TextAlign = TextAlign.CentreLeft;
      _matchTimeList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _matchTimeList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _matchTimeList.ButtonSize = new Vector2(0.5f, 0.5f);
      _matchTimeList.HelpText = "set the length of matches in minutes";
      // Options are "1" to "10", so index = minutes - 1. This default of index 2 only stands until
      // SetControlValuesFromOptions overwrites it at the end of the constructor.
      for (var f = 1; f < 11; f++) _matchTimeList.AddOption(f.ToString());
      _matchTimeList.SelectedIndex = 2;   // defaults to 3 minutes

      arenaSizeLabel.Position = new Vector2(-0.5f, 4f);
      arenaSizeLabel.Text = "arena size";
      arenaSizeLabel.Font = _bitmapFont;
      arenaSizeLabel.FontSize = FontSize;
      arenaSizeLabel.Tint = LabelColour;
      arenaSizeLabel.TextAlign = TextAlign.CentreRight;

      _arenaSizeSlider.Position = new Vector2(0.5f, 4f);
      _arenaSizeSlider.Tint = StandardColour;
      _arenaSizeSlider.Size = new Vector2(5.0f, 0.5f);
      _arenaSizeSlider.HelpText = "set the size of the arena";

      powerupsLabel.Position = new Vector2(-0.5f, 3f);
      powerupsLabel.Text = "powerups to spawn";
      powerupsLabel.Font = _bitmapFont;
      powerupsLabel.FontSize = FontSize;
      powerupsLabel.Tint = LabelColour;
      powerupsLabel.TextAlign = TextAlign.CentreRight;

      _powerupsList.Position = new Vector2(0.5f, 3f);
      _powerupsList.Font = _bitmapFont;
      _powerupsList.FontSize = FontSize;
      _powerupsList.Tint = StandardColour;
      _powerupsList.TextAlign = TextAlign.CentreLeft;
      _powerupsList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _powerupsList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _powerupsList.ButtonSize = new Vector2(0.5f, 0.5f);
      _powerupsList.HelpText = "the number of power ups to spawn each time";
      // Options start at "0", so the selected index equals the powerup count and is stored without
      // any offset.
      for (var f = 0; f <= 8; f++) _powerupsList.AddOption(f.ToString());

      maxPowerupsLabel.Position = new Vector2(-0.5f, 2f);
      maxPowerupsLabel.Text = "max concurrent powerups";
      maxPowerupsLabel.Font = _bitmapFont;
      maxPowerupsLabel.FontSize = FontSize;
      maxPowerupsLabel.Tint = LabelColour;
      maxPowerupsLabel.TextAlign = TextAlign.CentreRight;

      _maxPowerupsList.Position = new Vector2(0.5f, 2f);
      _maxPowerupsList.Font = _bitmapFont;
      _maxPowerupsList.FontSize = FontSize;
      _maxPowerupsList.Tint = StandardColour;
      _maxPowerupsList.TextAlign = TextAlign.CentreLeft;
      _maxPowerupsList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _maxPowerupsList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _maxPowerupsList.ButtonSize = new Vector2(0.5f, 0.5f);
      _maxPowerupsList.HelpText = "maximum number of powerups in arena at any time";
      // Same 0 to 8 range as the previous list, so here too the index is the count itself.
      for (var f = 0; f <= 8; f++) _maxPowerupsList.AddOption(f.ToString());

      powerupsFrequencyLabel.Position = new Vector2(-0.5f, 1f);
      powerupsFrequencyLabel.Text = "powerup spawn frequency";
      powerupsFrequencyLabel.Font = _bitmapFont;
      powerupsFrequencyLabel.FontSize = FontSize;
      powerupsFrequencyLabel.Tint = LabelColour;
      powerupsFrequencyLabel.TextAlign = TextAlign.CentreRight;

      _powerupsFrequencyList.Position = new Vector2(0.5f, 1f);
      _powerupsFrequencyList.Font = _bitmapFont;
      _powerupsFrequencyList.FontSize = FontSize;
      _powerupsFrequencyList.Tint = StandardColour;
      _powerupsFrequencyList.TextAlign = TextAlign.CentreLeft;
      _powerupsFrequencyList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _powerupsFrequencyList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _powerupsFrequencyList.ButtonSize = new Vector2(0.5f, 0.5f);
      _powerupsFrequencyList.HelpText = "Number of seconds between spawning powerups";
      // Options are "1" to "20", so index = seconds - 1. For example, a stored frequency of 5
      // selects index 4.
      for (var f = 1; f <= 20; f++) _powerupsFrequencyList.AddOption(f.ToString());

      ringoutBehaviourLabel.Position = new Vector2(-0.5f, 0f);
      ringoutBehaviourLabel.Text = "ringout behaviour";
      ringoutBehaviourLabel.Font = _bitmapFont;
      ringoutBehaviourLabel.FontSize = FontSize;
      ringoutBehaviourLabel.Tint = LabelColour;
      ringoutBehaviourLabel.TextAlign = TextAlign.CentreRight;

      _ringoutBehaviourList.Position = new Vector2(0.5f, 0f);
      _ringoutBehaviourList.Font = _bitmapFont;
      _ringoutBehaviourList.FontSize = FontSize;
      _ringoutBehaviourList.Tint = StandardColour;
      _ringoutBehaviourList.TextAlign = TextAlign.CentreLeft;
      _ringoutBehaviourList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _ringoutBehaviourList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _ringoutBehaviourList.ButtonSize = new Vector2(0.5f, 0.5f);
      _ringoutBehaviourList.HelpText = "set the action when players touch the arena walls";
      // SaveOptions casts the index straight to RingoutBehaviour, so this list's order must match
      // the enum's numeric values. ToLower only changes the displayed text.
      _ringoutBehaviourList.AddOption(RingoutBehaviour.Bounce.ToString().ToLower());
      _ringoutBehaviourList.AddOption(RingoutBehaviour.Explode.ToString().ToLower());
      _ringoutBehaviourList.SelectedIndex = 0;

      defaultWeaponLabel.Position = new Vector2(-0.5f, -1f);
      defaultWeaponLabel.Text = "default weapon";
      defaultWeaponLabel.Font = _bitmapFont;
      defaultWeaponLabel.FontSize = FontSize;
      defaultWeaponLabel.Tint = LabelColour;
      defaultWeaponLabel.TextAlign = TextAlign.CentreRight;

      _defaultWeaponList.Position = new Vector2(0.5f, -1f);
      _defaultWeaponList.Font = _bitmapFont;
      _defaultWeaponList.FontSize = FontSize;
      _defaultWeaponList.Tint = StandardColour;
      _defaultWeaponList.TextAlign = TextAlign.CentreLeft;
      _defaultWeaponList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _defaultWeaponList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _defaultWeaponList.ButtonSize = new Vector2(0.5f, 0.5f);
      _defaultWeaponList.HelpText = "set the player's default weapon type";
      // The index is cast to WeaponType, so this order must match that enum's numeric values. For
      // example, choosing "Laser" (index 4) saves (WeaponType)4.
      _defaultWeaponList.AddOption("None");
      _defaultWeaponList.AddOption("Standard");
      _defaultWeaponList.AddOption("FlameThrower");
      _defaultWeaponList.AddOption("Homing");
      _defaultWeaponList.AddOption("Laser");
      _defaultWeaponList.AddOption("MachineGun");
      _defaultWeaponList.AddOption("Railgun");
      _defaultWeaponList.AddOption("Shotgun");
      _defaultWeaponList.AddOption("Bomb");
      _defaultWeaponList.SelectedIndex = 0;

      punchingLabel.Position = new Vector2(-0.5f, -2f);
      punchingLabel.Text = "punching";
      punchingLabel.Font = _bitmapFont;
      punchingLabel.FontSize = FontSize;
      punchingLabel.Tint = LabelColour;
      punchingLabel.TextAlign = TextAlign.CentreRight;

      _punchDamageList.Position = new Vector2(0.5f, -2f);
      _punchDamageList.Font = _bitmapFont;
      _punchDamageList.FontSize = FontSize;
      _punchDamageList.Tint = StandardColour;
      _punchDamageList.TextAlign = TextAlign.CentreLeft;
      _punchDamageList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _punchDamageList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _punchDamageList.ButtonSize = new Vector2(0.5f, 0.5f);
      _punchDamageList.HelpText = "set the damage from punching";
      // The index is cast to PunchDamage, so the list order must match that enum. Index 3, "normal
      // damage", is the constructor default.
      _punchDamageList.AddOption("disabled");
      _punchDamageList.AddOption("no damage");
      _punchDamageList.AddOption("half damage");
      _punchDamageList.AddOption("normal damage");
      _punchDamageList.AddOption("double damage");
      _punchDamageList.SelectedIndex = 3;

      teamKillsLabel.Position = new Vector2(-0.5f, -3f);
      teamKillsLabel.Text = "team kills";
      teamKillsLabel.Font = _bitmapFont;
      teamKillsLabel.FontSize = FontSize;
      teamKillsLabel.Tint = LabelColour;
      teamKillsLabel.TextAlign = TextAlign.CentreRight;

      _teamKillsList.Position = new Vector2(0.5f, -3f);
      _teamKillsList.Font = _bitmapFont;
      _teamKillsList.FontSize = FontSize;
      _teamKillsList.Tint = StandardColour;
      _teamKillsList.TextAlign = TextAlign.CentreLeft;
      _teamKillsList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _teamKillsList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _teamKillsList.ButtonSize = new Vector2(0.5f, 0.5f);
      _teamKillsList.HelpText = "set whether you can kill team mates";
      // Index 1 ("yes") is the only index that SaveOptions turns into TeamKills = true.
      _teamKillsList.AddOption("no");
      _teamKillsList.AddOption("yes");
      _teamKillsList.SelectedIndex = 0;

      playButton.Position = new Vector2(0f, -5f);
      playButton.Text = "play";
      playButton.Click += PlayButtonClick;
      playButton.Font = _bitmapFont;
      playButton.FontSize = FontSize;
      playButton.Tint = StandardColour;
      playButton.TextAlign = TextAlign.Centre;
      playButton.HelpText = "start the game";

      backButton.Position = new Vector2(0f, -6f);
      backButton.Text = "back";
      backButton.Click += BackButtonClick;
      backButton.Font = _bitmapFont;
      backButton.FontSize = FontSize;
      backButton.Tint = StandardColour;
      backButton.TextAlign = TextAlign.Centre;
      backButton.HelpText = "return to the previous menu";

      // Labels get -1. Play gets 0, back gets 1, and the rule controls get 2 to 10 from top to
      // bottom.
      AddControl(matchTimeLabel, -1);
      AddControl(_matchTimeList, 2);
      AddControl(arenaSizeLabel, -1);
      AddControl(_arenaSizeSlider, 3);
      AddControl(powerupsLabel, -1);
      AddControl(_powerupsList, 4);
      AddControl(maxPowerupsLabel, -1);
      AddControl(_maxPowerupsList, 5);
      AddControl(powerupsFrequencyLabel, -1);
      AddControl(_powerupsFrequencyList, 6);
      AddControl(ringoutBehaviourLabel, -1);
      AddControl(_ringoutBehaviourList, 7);
      AddControl(defaultWeaponLabel, -1);
      AddControl(_defaultWeaponList, 8);
      AddControl(punchingLabel, -1);
      AddControl(_punchDamageList, 9);
      AddControl(teamKillsLabel, -1);
      AddControl(_teamKillsList, 10);
      AddControl(playButton, 0);
      AddControl(backButton, 1);

      // This must run after every AddOption call so that each stored value has an option to
      // select. It replaces the constructor defaults above.
      SetControlValuesFromOptions();
    }

    /// <summary>
    /// Does the work when the back action is invoked
    /// </summary>
    /// <returns>True (this menu is not first to receive input)</returns>
    protected override bool OnBack()
    {
      // Saving before Close keeps rule edits even when the player leaves without pressing play.
      SaveOptions();
      Close();
      return true;  // have finished processing the back button
    }

    /// <summary>
    /// Handles play button clicks
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Event Arguments</param>
    private void PlayButtonClick(object sender, EventArgs e)
    {
      // Copies the chosen setup from GameOptions into the game's player slots, then saves the
      // rules and starts the game.
      _game.PlayerCount = _game.EnvironmentSettings.GameOptions.PlayerCount;
      // _padUsed is a field that survives between clicks, so it must be reset before any pads are
      // claimed for this game.
      ClearUsedPads();

      // i is the last filled player slot. Each present player increments it first, so empty name
      // entries leave no gaps. For example, if only Player2 and Player4 are set, they fill slots 0
      // and 1 while keeping pads Two and Four.
      var i = -1;
      if (!string.IsNullOrEmpty(_game.EnvironmentSettings.GameOptions.Player1))
      {
        i++;
        // The profile is matched by name among the stored player profiles. BotProfile is cleared
        // so the slot acts as a human.
        _game.GetPlayer(i).Profile = _game.PlayerProfileManager.Profiles.Find(profile => profile.Name == _game.EnvironmentSettings.GameOptions.Player1);
        _game.GetPlayer(i).BotProfile = null;
        _game.GetPlayer(i).PlayerIndex = PlayerIndex.One;
        _game.GetPlayer(i).ControlType = ChoosePlayersMenu.Player1ControlType;
        // Marks this pad as taken, so GetFirstFreePadIndex cannot give it to a bot.
        _padUsed[0] = true;
      }
      if (!string.IsNullOrEmpty(_game.EnvironmentSettings.GameOptions.Player2))
      {
        i++;
        _game.GetPlayer(i).Profile = _game.PlayerProfileManager.Profiles.Find(profile => profile.Name == _game.EnvironmentSettings.GameOptions.Player2);
        _game.GetPlayer(i).BotProfile = null;
        _game.GetPlayer(i).PlayerIndex = PlayerIndex.Two;
        _game.GetPlayer(i).ControlType = ChoosePlayersMenu.Player2ControlType;
        _padUsed[1] = true;
      }
      if (!string.IsNullOrEmpty(_game.EnvironmentSettings.GameOptions.Player3))
      {
        i++;
        _game.GetPlayer(i).Profile = _game.PlayerProfileManager.Profiles.Find(profile => profile.Name == _game.EnvironmentSettings.GameOptions.Player3);
        _game.GetPlayer(i).BotProfile = null;
        _game.GetPlayer(i).PlayerIndex = PlayerIndex.Three;
        _game.GetPlayer(i).ControlType = ChoosePlayersMenu.Player3ControlType;
        _padUsed[2] = true;
      }
      if (!string.IsNullOrEmpty(_game.EnvironmentSettings.GameOptions.Player4))
      {
        i++;
        _game.GetPlayer(i).Profile = _game.PlayerProfileManager.Profiles.Find(profile => profile.Name == _game.EnvironmentSettings.GameOptions.Player4);
        _game.GetPlayer(i).BotProfile = null;
        _game.GetPlayer(i).PlayerIndex = PlayerIndex.Four;
        _game.GetPlayer(i).ControlType = ChoosePlayersMenu.Player4ControlType;
        _padUsed[3] = true;
      }
      // Bots take the slots after the humans, one for each BotCount threshold passed. Each bot
      // gets the lowest free pad. For example, with humans on pads Two and Four, two bots get One
      // and Three.
      if (_game.EnvironmentSettings.GameOptions.BotCount >= 1)
      {
        i++;
        // A null Profile together with a BotProfile found by name marks this slot as a bot. No
        // ControlType is set here.
        _game.GetPlayer(i).Profile = null;
        _game.GetPlayer(i).BotProfile = _game.BotProfileManager.Profiles.Find(botProfile => botProfile.Name == _game.EnvironmentSettings.GameOptions.Bot1);
        _game.GetPlayer(i).PlayerIndex = GetFirstFreePadIndex();
      }
      if (_game.EnvironmentSettings.GameOptions.BotCount >= 2)
      {
        i++;
        _game.GetPlayer(i).Profile = null;
        _game.GetPlayer(i).BotProfile = _game.BotProfileManager.Profiles.Find(botProfile => botProfile.Name == _game.EnvironmentSettings.GameOptions.Bot2);
        _game.GetPlayer(i).PlayerIndex = GetFirstFreePadIndex();
      }
      if (_game.EnvironmentSettings.GameOptions.BotCount >= 3)
      {
        i++;
        _game.GetPlayer(i).Profile = null;
        _game.GetPlayer(i).BotProfile = _game.BotProfileManager.Profiles.Find(botProfile => botProfile.Name == _game.EnvironmentSettings.GameOptions.Bot3);
        _game.GetPlayer(i).PlayerIndex = GetFirstFreePadIndex();
      }
      if (_game.EnvironmentSettings.GameOptions.BotCount >= 4)
      {
        i++;
        _game.GetPlayer(i).Profile = null;
        _game.GetPlayer(i).BotProfile = _game.BotProfileManager.Profiles.Find(botProfile => botProfile.Name == _game.EnvironmentSettings.GameOptions.Bot4);
        _game.GetPlayer(i).PlayerIndex = GetFirstFreePadIndex();
      }

      // Clears earlier memberships first, so clicking play again does not add players to teams a
      // second time.
      _game.TeamManager.RemoveTeamMembers();
      // A Team id of -1 means no team; otherwise it indexes TeamManager.Teams. TeamNId applies to
      // slot N-1 after packing, not necessarily to the PlayerN entry.
      if (_game.EnvironmentSettings.GameOptions.Team1Id != -1) _game.TeamManager.Teams[_game.EnvironmentSettings.GameOptions.Team1Id].AddPlayer(_game.GetPlayer(0));
      if (_game.EnvironmentSettings.GameOptions.Team2Id != -1) _game.TeamManager.Teams[_game.EnvironmentSettings.GameOptions.Team2Id].AddPlayer(_game.GetPlayer(1));
      if (_game.EnvironmentSettings.GameOptions.Team3Id != -1) _game.TeamManager.Teams[_game.EnvironmentSettings.GameOptions.Team3Id].AddPlayer(_game.GetPlayer(2));
      if (_game.EnvironmentSettings.GameOptions.Team4Id != -1) _game.TeamManager.Teams[_game.EnvironmentSettings.GameOptions.Team4Id].AddPlayer(_game.GetPlayer(3));

      // The rules are saved before BeginGame so GameRules hold the current control values, and the
      // menus are closed before play starts. Recording is started after the game begins.
      SaveOptions();
      _menuManager.CloseAllMenus();
      _game.PlayerStyle = PlayerStyle.Multiplayer;
      _game.BeginGame();
      _game.DemoRecorder.Record();  // record a demo of this game, in case we decide to save it later
    }

    /// <summary>
    /// Handles back button clicks
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Event arguments</param>
    private void BackButtonClick(object sender, EventArgs e)
    {
      // Routes the button through OnBack, so clicking back and using the back action both save and
      // close.
      OnBack();
    }

    /// <summary>
    /// Sets the controls based on the current state of the game options
    /// </summary>
    private void SetControlValuesFromOptions()
    {
      // Inverse of SaveOptions. For example, MatchTime 3 selects index 2, and enum fields are cast
      // to int to pick matching list positions.
      _matchTimeList.SelectedIndex = _game.EnvironmentSettings.GameOptions.GameRules.MatchTime - 1;
      _arenaSizeSlider.Value = _game.EnvironmentSettings.GameOptions.GameRules.ArenaSize;
      _powerupsList.SelectedIndex = _game.EnvironmentSettings.GameOptions.GameRules.SpawnPowerups;
      _maxPowerupsList.SelectedIndex = _game.EnvironmentSettings.GameOptions.GameRules.MaxPowerups;
      _powerupsFrequencyList.SelectedIndex = _game.EnvironmentSettings.GameOptions.GameRules.PowerupFrequency - 1;
      _ringoutBehaviourList.SelectedIndex = (int)_game.EnvironmentSettings.GameOptions.GameRules.RingoutBehaviour;
      _defaultWeaponList.SelectedIndex = (int)_game.EnvironmentSettings.GameOptions.GameRules.DefaultWeaponType;
      _punchDamageList.SelectedIndex = (int)_game.EnvironmentSettings.GameOptions.GameRules.PunchDamage;
      // Converts the bool to the "no"/"yes" list index.
      if (_game.EnvironmentSettings.GameOptions.GameRules.TeamKills)
      {
        _teamKillsList.SelectedIndex = 1;
      }
      else
      {
        _teamKillsList.SelectedIndex = 0;
      }
    }

    /// <summary>
    /// Saves the options based on the control values
    /// </summary>
    private void SaveOptions()
    {
      // The +1 offsets undo the -1 used when loading. For example, index 2 stores MatchTime 3.
      _game.EnvironmentSettings.GameOptions.GameRules.MatchTime = _matchTimeList.SelectedIndex + 1;
      _game.EnvironmentSettings.GameOptions.GameRules.ArenaSize = _arenaSizeSlider.Value;
      _game.EnvironmentSettings.GameOptions.GameRules.SpawnPowerups = _powerupsList.SelectedIndex;
      _game.EnvironmentSettings.GameOptions.GameRules.MaxPowerups = _maxPowerupsList.SelectedIndex;
      _game.EnvironmentSettings.GameOptions.GameRules.PowerupFrequency = _powerupsFrequencyList.SelectedIndex + 1;
      _game.EnvironmentSettings.GameOptions.GameRules.RingoutBehaviour = (RingoutBehaviour)_ringoutBehaviourList.SelectedIndex;
      _game.EnvironmentSettings.GameOptions.GameRules.DefaultWeaponType = (WeaponType)_defaultWeaponList.SelectedIndex;
      _game.EnvironmentSettings.GameOptions.GameRules.PunchDamage = (PunchDamage)_punchDamageList.SelectedIndex;
      // Any index other than 1 stores false.
      _game.EnvironmentSettings.GameOptions.GameRules.TeamKills = _teamKillsList.SelectedIndex == 1;
    }

    /// <summary>
    /// Clears the array tracking the pads that have been used
    /// </summary>
    private void ClearUsedPads()
    {
      // Marks all four pads as free again.
      for (var i = 0; i < _padUsed.Length; i++)
      {
        _padUsed[i] = false;
      }
    }

    /// <summary>
    /// Gets the first unused pad index
    /// </summary>
    /// <returns>The first unused pad index, or throws an exception</returns>
    private PlayerIndex GetFirstFreePadIndex()
    {
      // Returns the lowest free pad and marks it used, so successive calls hand out increasing
      // free pads. For example, with pad 0 taken, the first call returns PlayerIndex.Two's
      // predecessor at index 1, then index 2.
      for (var i = 0; i < _padUsed.Length; i++)
      {
        if (!_padUsed[i])
        {
          _padUsed[i] = true;
          return (PlayerIndex)i;
        }
      }
      // Reached only when all four pads are marked used, such as four human players plus at least
      // one bot.
      throw new ApplicationException("Cannot get a free pad");
    }
  }
}
