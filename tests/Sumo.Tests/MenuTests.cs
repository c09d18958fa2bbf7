/*
 * Drives the game's menus with simulated key presses on the shared game, then checks which menu is
 * on top, which button has the focus and what settings were stored. OpenTitle empties the menu
 * stack and puts the title back, so each menu test starts from the same place whatever the
 * previous test left. OpenOptionMenu goes on from there, through the main menu into one option
 * screen. Saved values are read back with StorageManager.LoadSettings after Escape. The list and
 * the slider are tested as bare controls, away from any menu.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The menus as a player drives them with the keyboard: the title, the main menu, how to play
    /// and the option menus with their saved settings; then the rules of the list and the slider.
    /// </summary>
    [Collection("Game")]
    public class MenuTests
    {
        /// <summary>
        /// Shared by the tests, so menus and settings carry over from one test to the next; tests
        /// reopen the title or set the values they rely on first.
        /// </summary>
        private readonly GameFixture _f;

        private SumoGame Game
        {
            get { return _f.Game; }
        }

        private MenuManager Menus
        {
            get { return Game.MenuManager; }
        }

        public MenuTests(GameFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Closes whatever is open and starts again from the title.
        /// </summary>
        private void OpenTitle()
        {
            // Thirty frames after closing, and again after adding, let the stack settle before any
            // key is pressed.
            Menus.CloseAllMenus();
            _f.Step(30);
            Menus.AddMenu(Menus.GetMenu(MenuType.Intro));
            _f.Step(30);
        }

        private string FocusedText()
        {
            // Fails the test with a cast error when the focused control is not a text button.
            return ((TextButtonControl)Menus.TopMenu.FocusedControl).Text;
        }

        private void OpenOptionMenu(string option)
        {
            OpenTitle();
            _f.Press(Keys.Enter);
            // From "single player", two Up presses wrap past "exit" to "options", the button just
            // above it.
            _f.Press(Keys.Up);
            _f.Press(Keys.Up);
            Assert.Equal("options", FocusedText());
            _f.Press(Keys.Enter);
            // The option must be the text of a button on the options menu, or this loop never
            // ends.
            while (FocusedText() != option)
            {
                _f.Press(Keys.Down);
            }
            _f.Press(Keys.Enter);
        }

        [Fact]
        public void TheBuiltGameStartsFromAnotherFolder()
        {
            // Runs the built game with the temp folder as its working directory and SUMO_SAVE_DIR
            // set to a new folder named by a Guid.
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Sumo.dll"))
            {
                WorkingDirectory = Path.GetTempPath(),
                RedirectStandardError = true,
            };
            start.Environment["SUMO_SAVE_DIR"] = Path.Combine(Path.GetTempPath(), "sumo-start-" + Guid.NewGuid().ToString("N"));
            using (Process game = Process.Start(start))
            {
                // Passing means the game is still running after eight seconds; it is then killed,
                // and an early exit fails with its standard error as the message.
                bool exited = game.WaitForExit(8000);
                if (!exited)
                    game.Kill();
                Assert.False(exited, game.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void TitleRefusesBackAndPressStartOpensMain()
        {
            OpenTitle();
            Assert.IsType<IntroMenu>(Menus.TopMenu);

            _f.Press(Keys.Escape);
            Assert.IsType<IntroMenu>(Menus.TopMenu);

            _f.Press(Keys.Enter);
            Assert.IsType<MainMenu>(Menus.TopMenu);
            // Pressing Enter on the keyboard makes controller 0 the primary one, with gamer tag
            // "player1".
            Assert.Equal(0, Menus.PrimaryControllerId);
            Assert.Equal(ControlType.GamePadKeyboard, Menus.PrimaryNavigation);
            Assert.Equal("player1", Game.PrimaryGamertag);

            // Back from the main menu returns to the title.
            _f.Press(Keys.Escape);
            _f.Step(30);
            Assert.IsType<IntroMenu>(Menus.TopMenu);
            // Single shows that the main menu was removed, rather than a new title being pushed
            // over it.
            Assert.Single(Menus.Menus);
        }

        [Fact]
        public void KeysMoveTheFocusClickAndGoBack()
        {
            OpenTitle();
            _f.Press(Keys.Enter);
            Assert.Equal("single player", FocusedText());

            _f.Press(Keys.Down);
            Assert.Equal("multiplayer", FocusedText());
            _f.Press(Keys.Up);
            // Focus wraps: one Up from "single player" reaches "exit", and Down from "exit" comes
            // back.
            _f.Press(Keys.Up);
            Assert.Equal("exit", FocusedText());
            _f.Press(Keys.Down);
            Assert.Equal("single player", FocusedText());

            _f.Press(Keys.Down);
            _f.Press(Keys.Down);
            _f.Press(Keys.Enter);
            Assert.IsType<HowToPlayMenu>(Menus.TopMenu);

            _f.Press(Keys.Escape);
            Assert.IsType<MainMenu>(Menus.TopMenu);
            Assert.Equal("how to play", FocusedText());
        }

        [Fact]
        public void AudioVolumesChangeLiveAndAreSavedOnBack()
        {
            // Setting 0.7 before the menu opens makes one Left step of 0.1 give 0.6, which the
            // sound manager takes at once.
            Game.EnvironmentSettings.MusicVolume = 0.7f;
            OpenOptionMenu("audio");
            Assert.IsType<AudioMenu>(Menus.TopMenu);

            // Back has the focus first; the sound and music sliders follow it.
            _f.Press(Keys.Down);
            _f.Press(Keys.Down);
            SliderControl music = Assert.IsType<SliderControl>(Menus.TopMenu.FocusedControl);
            _f.Press(Keys.Left);
            Assert.Equal(0.6f, music.Value, 3);
            Assert.Equal(music.Value, Game.SoundManager.MusicVolume);

            _f.Press(Keys.Escape);
            Assert.IsType<OptionsMenu>(Menus.TopMenu);
            Assert.Equal(music.Value, Game.EnvironmentSettings.MusicVolume);
            // LoadSettings reads the saved settings, so this shows that Escape saved the volume.
            Assert.Equal(music.Value, Game.StorageManager.LoadSettings().MusicVolume);
        }

        [Fact]
        public void VideoScreenSizeShrinksTheViewportAndIsSaved()
        {
            OpenOptionMenu("video");
            Assert.IsType<VideoMenu>(Menus.TopMenu);
            Game.EnvironmentSettings.ScreenSize = 1.0f;

            // back, display, full screen, then the screen-size slider.
            _f.Press(Keys.Down);
            _f.Press(Keys.Down);
            _f.Press(Keys.Down);
            Assert.IsType<SliderControl>(Menus.TopMenu.FocusedControl);
            // Two Left steps of 0.1 take the screen size from 1.0 to 0.8.
            _f.Press(Keys.Left);
            _f.Press(Keys.Left);
            Assert.Equal(0.8f, Game.EnvironmentSettings.ScreenSize, 3);
            // A screen size below 1 draws into a viewport narrower than the back buffer.
            Assert.True(Game.GraphicsDevice.Viewport.Width < Game.GraphicsDevice.PresentationParameters.BackBufferWidth);

            _f.Press(Keys.Escape);
            Assert.Equal(0.8f, Game.StorageManager.LoadSettings().ScreenSize, 3);
            Assert.Equal(Game.Graphics.PreferredBackBufferWidth, Game.StorageManager.LoadSettings().Width);

            // Restores full size, saves it, and lets Menus.Update apply it to the viewport, so
            // later tests on the shared game see the full back buffer.
            Game.EnvironmentSettings.ScreenSize = 1.0f;
            Game.StorageManager.SaveSettings();
            Menus.Update();
            Assert.Equal(Game.GraphicsDevice.PresentationParameters.BackBufferWidth, Game.GraphicsDevice.Viewport.Width);
        }

        [Fact]
        public void EffectsAndPreferencesKeepTheirSettings()
        {
            OpenOptionMenu("effects");
            Assert.IsType<EffectsMenu>(Menus.TopMenu);
            bool trails = Game.EnvironmentSettings.TrailEffects;
            _f.Press(Keys.Down);
            // The press is chosen to move away from the current end: true steps Left to false, and
            // false steps Right to true.
            _f.Press(trails ? Keys.Left : Keys.Right);
            _f.Press(Keys.Escape);
            Assert.Equal(!trails, Game.StorageManager.LoadSettings().TrailEffects);

            _f.Press(Keys.Down);
            _f.Press(Keys.Enter);
            Assert.IsType<PreferencesMenu>(Menus.TopMenu);
            AnimateMenus animation = Game.EnvironmentSettings.AnimatedMenus;
            _f.Press(Keys.Down);
            _f.Press(Keys.Down);
            // Explode is the last choice, so it steps Left to Bounce; any other value steps Right
            // to the next one, animation + 1.
            _f.Press(animation == AnimateMenus.Explode ? Keys.Left : Keys.Right);
            _f.Press(Keys.Escape);
            Assert.Equal(animation == AnimateMenus.Explode ? AnimateMenus.Bounce : animation + 1, Game.StorageManager.LoadSettings().AnimatedMenus);
        }

        [Fact]
        public void BusyBoxRefusesBackUntilReadyFromAnotherThread()
        {
            OpenTitle();
            Menus.Busy("Accessing internet.");
            BusyBoxMenu busyBox = Assert.IsType<BusyBoxMenu>(Menus.TopMenu);
            Assert.Equal("Accessing internet.", busyBox.Message);

            _f.Press(Keys.Escape);
            Assert.Same(busyBox, Menus.TopMenu);

            // Ready is called on another thread and waited for; the box stays on top until
            // Menus.Update runs on this thread, which then removes it and uncovers the title.
            Task.Run(() => Menus.Ready()).Wait();
            Assert.Same(busyBox, Menus.TopMenu);
            Menus.Update();
            Assert.IsType<IntroMenu>(Menus.TopMenu);
        }

        [Fact]
        public void ListStepsWithinItsOptionsAndKeepsAnIndexSetEarly()
        {
            ListControl list = new ListControl(Game);
            // An index set before any option exists is kept: SelectedText is null until the list
            // fills, then index 1 gives "2" from AddOption(2).
            list.SelectedIndex = 1;
            Assert.Null(list.SelectedText);
            list.AddOption("a");
            list.AddOption(2);
            list.AddOption("c");
            Assert.Equal("2", list.SelectedText);

            int increased = 0;
            int decreased = 0;
            list.IncreasedValue += (sender, e) => increased++;
            list.DecreasedValue += (sender, e) => decreased++;
            // A step returns true and raises its event only when the index moves, so two increases
            // from 1 count one event and three decreases from 2 count two.
            Assert.True(list.IncreaseValue());
            Assert.False(list.IncreaseValue());
            Assert.Equal("c", list.SelectedText);
            Assert.True(list.DecreaseValue());
            Assert.True(list.DecreaseValue());
            Assert.False(list.DecreaseValue());
            Assert.Equal(0, list.SelectedIndex);
            Assert.Equal(1, increased);
            Assert.Equal(2, decreased);

            list.SetSelectedItemByText("c");
            // An unknown text leaves the index where "c" put it.
            list.SetSelectedItemByText("missing");
            Assert.Equal(2, list.SelectedIndex);

            // A refilled list keeps its place.
            list.ClearOptions();
            Assert.Equal(2, list.SelectedIndex);
            Assert.Null(list.SelectedText);
            Assert.Equal(0, list.Count);
            Assert.True(list.IncreaseValue() == false && list.DecreaseValue() == false);
        }

        [Fact]
        public void SliderStaysWithinZeroAndOneAndStepsByTenths()
        {
            SliderControl slider = new SliderControl(Game);
            slider.Value = 1.5f;
            Assert.Equal(1.0f, slider.Value);
            Assert.False(slider.IncreaseValue());
            slider.Value = -1.0f;
            Assert.Equal(0.0f, slider.Value);
            Assert.False(slider.DecreaseValue());

            slider.Value = 0.25f;
            // Steps land on tenths: 0.25 goes up to 0.3, not 0.35, then down to 0.2 and 0.1.
            Assert.True(slider.IncreaseValue());
            Assert.Equal(0.3f, slider.Value, 4);
            Assert.True(slider.DecreaseValue());
            Assert.True(slider.DecreaseValue());
            Assert.Equal(0.1f, slider.Value, 4);
            // From 0.1, nine steps reach 1.0; the rest return false and leave it at exactly 1.0.
            for (int i = 0; i < 12; i++)
            {
                slider.IncreaseValue();
            }
            Assert.Equal(1.0f, slider.Value);
        }
    }
}
