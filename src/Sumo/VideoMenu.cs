/*
 * Edits display resolution, full screen and viewport size, and writes them to EnvironmentSettings.
 * The constructor builds the controls and loads them from the stored settings. OnAddedToManager
 * records the starting list selections, so OnBack changes the graphics device only for settings
 * that actually differ. Screen size is pushed to the settings as soon as the slider moves;
 * resolution and full screen apply only on back.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
  /// <summary>
  /// A menu for game-wide video settings.
  /// </summary>
  public class VideoMenu : Menu
  {
    private ListControl _displayList;
    private ListControl _fullscreenList;
    private SliderControl _screenSizeSlider;
    /// <summary>
    /// These snapshots are taken in OnAddedToManager and compared in OnBack to decide whether the
    /// graphics device needs changing.
    /// </summary>
    private int _initialDisplayIndex;
    private int _initialFullscreenIndex;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="game">Game instance this menu belongs to</param>
    /// <param name="title">The menu title</param>
    public VideoMenu(SumoGame game, string title) : base(game, title)
    {
      var labelDisplay = new LabelControl(_game);
      _displayList = new ListControl(_game);
      var labelFullscreen = new LabelControl(_game);
      _fullscreenList = new ListControl(_game);
      var labelScreenSize = new LabelControl(_game);
      _screenSizeSlider = new SliderControl(_game);
      var button = new TextButtonControl(_game);

      labelDisplay.Position = new Vector2(-0.5f, 5f);
      labelDisplay.Text = "display";
      labelDisplay.Font = _bitmapFont;
      labelDisplay.FontSize = FontSize;
      labelDisplay.Tint = LabelColour;
      labelDisplay.TextAlign = TextAlign.CentreRight;

      _displayList.Position = new Vector2(0.5f, 5f);
      _displayList.Font = _bitmapFont;
      _displayList.FontSize = FontSize;
      _displayList.Tint = StandardColour;
      _displayList.TextAlign = TextAlign.CentreLeft;
      _displayList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _displayList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _displayList.ButtonSize = new Vector2(0.5f, 0.5f);
      _displayList.HelpText = "Set the display resoultion";
      // Every option must keep the "W x H" format. OnBack and SaveOptions split it on 'x' to get
      // numbers, and the constructor selects an option by rebuilding this text.
      _displayList.AddOption("640 x 480");
      _displayList.AddOption("800 x 600");
      _displayList.AddOption("853 x 480");
      _displayList.AddOption("1024 x 768");
      _displayList.AddOption("1280 x 720");
      _displayList.AddOption("1280 x 960");
      _displayList.AddOption("1366 x 768");
      _displayList.AddOption("1400 x 1050");
      _displayList.AddOption("1440 x 900");
      _displayList.AddOption("1440 x 960");
      _displayList.AddOption("1680 x 1050");
      _displayList.AddOption("1600 x 1200");
      _displayList.AddOption("1920 x 1080");
      _displayList.AddOption("1920 x 1200");
      _displayList.SelectedIndex = 1; // default to 800 x 600

      labelFullscreen.Position = new Vector2(-0.5f, 4f);
      labelFullscreen.Text = "full screen";
      labelFullscreen.Font = _bitmapFont;
      labelFullscreen.FontSize = FontSize;
      labelFullscreen.Tint = LabelColour;
      labelFullscreen.TextAlign = TextAlign.CentreRight;

      _fullscreenList.Position = new Vector2(0.5f, 4f);
      _fullscreenList.Font = _bitmapFont;
      _fullscreenList.FontSize = FontSize;
      _fullscreenList.Tint = StandardColour;
      _fullscreenList.TextAlign = TextAlign.CentreLeft;
      _fullscreenList.PreviousImageInfo = _game.TextureManager.GetTextureInfo("PreviousItem");
      _fullscreenList.NextImageInfo = _game.TextureManager.GetTextureInfo("NextItem");
      _fullscreenList.ButtonSize = new Vector2(0.5f, 0.5f);
      _fullscreenList.HelpText = "Set whether the game runs full screen";
      _fullscreenList.AddOption("no");
      _fullscreenList.AddOption("yes");
      _fullscreenList.SelectedIndex = 0;
      
      labelScreenSize.Position = new Vector2(-0.5f, 3f);
      labelScreenSize.Text = "screen size";
      labelScreenSize.Font = _bitmapFont;
      labelScreenSize.FontSize = FontSize;
      labelScreenSize.Tint = LabelColour;
      labelScreenSize.TextAlign = TextAlign.CentreRight;

      _screenSizeSlider.Position = new Vector2(0.5f, 3f);
      _screenSizeSlider.Tint = StandardColour;
      _screenSizeSlider.Size = new Vector2(5.0f, 0.5f);
      // Both slider directions share one handler, so the viewport size updates live while the
      // slider moves.
      _screenSizeSlider.IncreasedValue += ScreenSizeSliderValueChanged;
      _screenSizeSlider.DecreasedValue += ScreenSizeSliderValueChanged;
      _screenSizeSlider.HelpText = "Set the size of the game viewport.  Use if your TV crops the action";

      button.Position = new Vector2(0f, -6f);
      button.Text = "back";
      button.Click += BackButtonClick;
      button.Font = _bitmapFont;
      button.FontSize = FontSize;
      button.Tint = StandardColour;
      button.TextAlign = TextAlign.Centre;
      button.HelpText = "save changes and return to the previous menu";

      // Labels take no focus; the lists and the screen-size slider follow the back button in the
      // focus order, top to bottom.
      AddControl(labelDisplay, -1);
      AddControl(_displayList, 1);
      AddControl(labelFullscreen, -1);
      AddControl(_fullscreenList, 2);
      AddControl(labelScreenSize, -1);
      AddControl(_screenSizeSlider, 3);
      AddControl(button, 0);

      // Rebuilds text such as "1280 x 720" from the stored width and height to select the matching
      // option.
      _displayList.SetSelectedItemByText(string.Concat(_game.EnvironmentSettings.Width, " x ", _game.EnvironmentSettings.Height));
      if (_game.EnvironmentSettings.FullScreen)
      {
        _fullscreenList.SelectedIndex = 1;
      }
      else
      {
        _fullscreenList.SelectedIndex = 0;
      }
      _screenSizeSlider.Value = _game.EnvironmentSettings.ScreenSize;
    }

    /// <summary>
    /// Called when the menu is added to the manager.
    /// </summary>
    protected override void OnAddedToManager()
    {
      // Snapshot of the selections when the menu is shown, used as the baseline for OnBack.
      _initialDisplayIndex = _displayList.SelectedIndex;
      _initialFullscreenIndex = _fullscreenList.SelectedIndex;
      // Re-read on each add so the slider reflects the stored ScreenSize.
      _screenSizeSlider.Value = _game.EnvironmentSettings.ScreenSize;
    }

    /// <summary>
    /// Does the work when the back action is invoked
    /// </summary>
    /// <returns>True: back was handled</returns>
    protected override bool OnBack()
    {
      var change = false;
      // The back buffer size changes only when the selection differs from the snapshot.
      if (_initialDisplayIndex != _displayList.SelectedIndex)
      {
        // For example, "1280 x 720" splits into "1280 " and " 720", which are trimmed and
        // converted to 1280 and 720.
        var splits = _displayList.SelectedText.Split('x');
        _game.Graphics.PreferredBackBufferWidth = ConversionHelper.ToInt(splits[0].Trim());
        _game.Graphics.PreferredBackBufferHeight = ConversionHelper.ToInt(splits[1].Trim());
        change = true;
      }
      if (_initialFullscreenIndex != _fullscreenList.SelectedIndex)
      {
        // ToggleFullScreen flips the current mode rather than setting it. This relies on the
        // device's mode still matching the snapshot index.
        _game.Graphics.ToggleFullScreen();
        change = true;
      }
      // ApplyChanges runs once, whether one or both settings changed, and is followed by
      // ResolutionsChanged.
      if (change)
      {
        _game.Graphics.ApplyChanges();
        _game.ResolutionsChanged();
      }

      // The settings are written whether or not anything changed on the device.
      SaveOptions();
      
      Close();
      return true;  // have finished processing the back button
    }

    /// <summary>
    /// Called when the slider is moved so we can update the game window straight away
    /// </summary>
    /// <param name="sender">Sender object</param>
    /// <param name="e">Event arguments</param>
    private void ScreenSizeSliderValueChanged(object sender, EventArgs e)
    {
      _game.EnvironmentSettings.ScreenSize = _screenSizeSlider.Value; // will update the view port in update
    }

    /// <summary>
    /// Handles back button clicks
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Event arguments</param>
    private void BackButtonClick(object sender, EventArgs e)
    {
      OnBack();
    }

    /// <summary>
    /// Saves the state of the control to the environment settings
    /// </summary>
    private void SaveOptions()
    {
      // Parses the selected option the same way as OnBack, so the stored size matches the applied
      // one.
      var splits = _displayList.SelectedText.Split('x');
      _game.EnvironmentSettings.Width = ConversionHelper.ToInt(splits[0].Trim());
      _game.EnvironmentSettings.Height = ConversionHelper.ToInt(splits[1].Trim());
      // Index 0 ("no") means windowed; any other index means full screen.
      if (_fullscreenList.SelectedIndex == 0)
      {
        _game.EnvironmentSettings.FullScreen = false;
      }
      else
      {
        _game.EnvironmentSettings.FullScreen = true;
      }
      // The handler has already set this on each slider move; this also covers the case where the
      // slider never moved.
      _game.EnvironmentSettings.ScreenSize = _screenSizeSlider.Value;
    }
  }
}
