/*
 * Each test opens the bots menu afresh through OpenBots, drives it with the fixture's key presses
 * and private handlers called by reflection, and then checks the BotProfileManager's profiles and
 * the files in the save folder named by SUMO_SAVE_DIR. The game and that folder are shared by the
 * whole run, so the edit test writes Rookie's old accuracy back, the new bot is deleted again, and
 * Dispose closes every menu.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// The bots job: the bots menu as a player drives it, editing, creating and deleting bots that are
    /// kept in storage, and the text box that names a new bot.
    /// </summary>
    [Collection("Game")]
    public class BotTests : IDisposable
    {
        private readonly GameFixture _fixture;
        private SumoGame Game => _fixture.Game;
        private MenuManager Menus => Game.MenuManager;

        public BotTests(GameFixture fixture)
        {
            _fixture = fixture;
        }

        public void Dispose()
        {
            // Leaves no menu open for the next test in the shared game.
            Menus.CloseAllMenus();
            _fixture.Step(2);
        }

        private BotsMenu OpenBots()
        {
            // Closing first and stepping frames before and after adding the menu means the keys
            // that follow reach the bots menu and nothing left over.
            Menus.CloseAllMenus();
            _fixture.Step(2);
            BotsMenu bots = (BotsMenu)Menus.GetMenu(MenuType.Bots);
            Menus.AddMenu(bots);
            _fixture.Step(2);
            return bots;
        }

        private string SavedFile(BotProfile botProfile)
        {
            // Location is relative to the save folder, so this is where the profile's file lies on
            // disk.
            return Path.Combine(Environment.GetEnvironmentVariable("SUMO_SAVE_DIR"), botProfile.Location);
        }

        [Fact]
        public void AnEditedBotKeepsItsValuesThroughStorageAndPlaysByThem()
        {
            BotsMenu bots = OpenBots();
            // The first profile is the one later reloaded by the name "Rookie".
            BotProfile rookie = Game.BotProfileManager.Profiles[0];
            float accuracy = rookie.Accuracy;

            _fixture.Press(Keys.Enter);
            EditBotMenu edit = Assert.IsType<EditBotMenu>(Menus.TopMenu);
            Assert.Same(rookie, edit.BotProfile);
            // Down then Right raise the second row, accuracy, by 0.1; the assert compares to 3
            // decimal places.
            _fixture.Press(Keys.Down);
            _fixture.Press(Keys.Right);
            _fixture.Press(Keys.Escape);
            Assert.Same(bots, Menus.TopMenu);
            Assert.Equal(accuracy + 0.1f, rookie.Accuracy, 3);

            // A new start reads the system bot with its saved values.
            Game.BotProfileManager.LoadContent();
            BotProfile loaded = Game.BotProfileManager.FindByName("Rookie");
            Assert.True(loaded.SystemBot);
            Assert.Equal(accuracy + 0.1f, loaded.Accuracy, 3);
            // Writes the old accuracy back, since later tests in the run read the same saved
            // Rookie.
            loaded.Accuracy = accuracy;
            loaded.Save();
        }

        [Fact]
        public void ANewBotIsNamedSavedListedAndDeletedButASystemBotIsNot()
        {
            OpenBots();
            Menus.AddMenu(Menus.GetMenu(MenuType.NewBot));
            _fixture.Step(2);
            NewBotMenu newBot = Assert.IsType<NewBotMenu>(Menus.TopMenu);
            // Enter puts the name box into edit mode, the four letter keys type the name and Enter
            // leaves it; the name comes out as "robo".
            _fixture.Press(Keys.Enter);
            foreach (Keys key in new[] { Keys.R, Keys.O, Keys.B, Keys.O })
                _fixture.Press(key);
            _fixture.Press(Keys.Enter);
            GameFixture.Click(newBot, "CreateButtonClick");

            EditBotMenu edit = Assert.IsType<EditBotMenu>(Menus.TopMenu);
            BotProfile robo = edit.BotProfile;
            Assert.Equal("robo", robo.Name);
            Assert.False(robo.SystemBot);
            Assert.True(File.Exists(SavedFile(robo)));
            _fixture.Press(Keys.Escape);

            // The same profiles are offered in choose bots, and a name is taken only once.
            Assert.Null(Game.BotProfileManager.Create("Robo"));
            ChooseBotsMenu choose = (ChooseBotsMenu)Menus.GetMenu(MenuType.ChooseBots);
            Menus.AddMenu(choose);
            _fixture.Step(2);
            ListControl[] lists = GameFixture.Field<ListControl[]>(choose, "_botProfileList");
            lists[0].SetSelectedItemByText("robo");
            Assert.Equal("robo", lists[0].SelectedText);
            _fixture.Press(Keys.Escape);
            _fixture.Step(2);

            BotsMenu bots = Assert.IsType<BotsMenu>(Menus.TopMenu);
            // The row is taken before any delete so that it still points at robo.
            int row = Game.BotProfileManager.Profiles.IndexOf(robo);
            // Row 0 is a system bot, so deleting it leaves it first in the list.
            GameFixture.Invoke(bots, "DeleteBot", 0);
            Assert.True(Game.BotProfileManager.Profiles[0].SystemBot);
            GameFixture.Invoke(bots, "DeleteBot", row);
            Assert.DoesNotContain(robo, Game.BotProfileManager.Profiles);
            Assert.False(File.Exists(SavedFile(robo)));
            // Reloading must not bring the deleted bot back from storage.
            Game.BotProfileManager.LoadContent();
            Assert.Null(Game.BotProfileManager.FindByName("robo"));
        }

        [Fact]
        public void TheTextBoxCyclesLettersAndKeepsItsCursorWithinTheText()
        {
            OpenBots();
            Menus.AddMenu(Menus.GetMenu(MenuType.NewBot));
            _fixture.Step(2);
            TextBoxControl box = Assert.IsType<TextBoxControl>(Menus.TopMenu.FocusedControl);
            _fixture.Press(Keys.Right);
            // In view mode Right does not move the cursor, which stays at 0.
            Assert.Equal(0, GameFixture.Field<int>(box, "_currentCharIndex"));

            // In edit mode down steps the letter under the cursor up and up steps it down.
            _fixture.Press(Keys.Enter);
            _fixture.Press(Keys.Down);
            Assert.Equal("A", box.Text);
            _fixture.Press(Keys.Up);
            _fixture.Press(Keys.Up);
            // Two Ups from "A" give "9", and later one Down from "9" gives a blank, so the letters
            // cycle with a blank between 9 and A.
            Assert.Equal("9", box.Text);
            _fixture.Press(Keys.Right);
            _fixture.Press(Keys.Right);
            _fixture.Press(Keys.Up);
            // Two Rights give "99" rather than a gap, so the cursor stops one place past the last
            // letter.
            Assert.Equal("99", box.Text);
            _fixture.Press(Keys.Left);
            _fixture.Press(Keys.Left);
            _fixture.Press(Keys.Left);
            _fixture.Press(Keys.Down);
            // Three Lefts from there stop at the first letter, 0, and Down turns its 9 into a
            // blank.
            Assert.Equal(" 9", box.Text);
            _fixture.Press(Keys.Enter);
            Assert.Equal(TextBoxControl.TextInputMode.View, box.InputMode);
        }
    }
}
