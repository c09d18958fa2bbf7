using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// Issue 5: the bots menu as a player drives it, editing, creating and deleting bots that are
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
            Menus.CloseAllMenus();
            _fixture.Step(2);
        }

        /// <summary>
        /// Presses and releases a key, as the keyboard does over two updates.
        /// </summary>
        private void Press(Keys key)
        {
            InputHelper.SetKeyboard(new KeyboardState(key));
            Menus.Update();
            InputHelper.SetKeyboard(new KeyboardState());
            Menus.Update();
        }

        private static void Invoke(object target, string method, params object[] arguments)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, arguments);
        }

        private BotsMenu OpenBots()
        {
            Menus.CloseAllMenus();
            _fixture.Step(2);
            BotsMenu bots = (BotsMenu)Menus.GetMenu(MenuType.Bots);
            Menus.AddMenu(bots);
            _fixture.Step(2);
            return bots;
        }

        private string SavedFile(BotProfile botProfile)
        {
            return Path.Combine(Environment.GetEnvironmentVariable("SUMO_SAVE_DIR"), botProfile.Location);
        }

        [Fact]
        public void AnEditedBotKeepsItsValuesThroughStorageAndPlaysByThem()
        {
            BotsMenu bots = OpenBots();
            BotProfile rookie = Game.BotProfileManager.Profiles[0];
            float accuracy = rookie.Accuracy;

            Press(Keys.Enter);
            EditBotMenu edit = Assert.IsType<EditBotMenu>(Menus.TopMenu);
            Assert.Same(rookie, edit.BotProfile);
            Press(Keys.Down);
            Press(Keys.Right);
            Press(Keys.Escape);
            Assert.Same(bots, Menus.TopMenu);
            Assert.Equal(accuracy + 0.1f, rookie.Accuracy, 3);

            // A new start reads the system bot with its saved values.
            Game.BotProfileManager.LoadContent();
            BotProfile loaded = Game.BotProfileManager.FindByName("Rookie");
            Assert.True(loaded.SystemBot);
            Assert.Equal(accuracy + 0.1f, loaded.Accuracy, 3);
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
            Press(Keys.Enter);
            foreach (Keys key in new[] { Keys.R, Keys.O, Keys.B, Keys.O })
                Press(key);
            Press(Keys.Enter);
            Invoke(newBot, "CreateButtonClick", null, EventArgs.Empty);

            EditBotMenu edit = Assert.IsType<EditBotMenu>(Menus.TopMenu);
            BotProfile robo = edit.BotProfile;
            Assert.Equal("robo", robo.Name);
            Assert.False(robo.SystemBot);
            Assert.True(File.Exists(SavedFile(robo)));
            Press(Keys.Escape);

            // The same profiles are offered in choose bots, and a name is taken only once.
            Assert.Null(Game.BotProfileManager.Create("Robo"));
            ChooseBotsMenu choose = (ChooseBotsMenu)Menus.GetMenu(MenuType.ChooseBots);
            Menus.AddMenu(choose);
            _fixture.Step(2);
            ListControl[] lists = (ListControl[])typeof(ChooseBotsMenu).GetField("_botProfileList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(choose);
            lists[0].SetSelectedItemByText("robo");
            Assert.Equal("robo", lists[0].SelectedText);
            Press(Keys.Escape);
            _fixture.Step(2);

            BotsMenu bots = Assert.IsType<BotsMenu>(Menus.TopMenu);
            int row = Game.BotProfileManager.Profiles.IndexOf(robo);
            Invoke(bots, "DeleteBot", 0);
            Assert.True(Game.BotProfileManager.Profiles[0].SystemBot);
            Invoke(bots, "DeleteBot", row);
            Assert.DoesNotContain(robo, Game.BotProfileManager.Profiles);
            Assert.False(File.Exists(SavedFile(robo)));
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
            Press(Keys.Right);
            Assert.Equal(0, (int)typeof(TextBoxControl).GetField("_currentCharIndex", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));

            // In edit mode down steps the letter under the cursor up and up steps it down.
            Press(Keys.Enter);
            Press(Keys.Down);
            Assert.Equal("A", box.Text);
            Press(Keys.Up);
            Press(Keys.Up);
            Assert.Equal("9", box.Text);
            Press(Keys.Right);
            Press(Keys.Right);
            Press(Keys.Up);
            Assert.Equal("99", box.Text);
            Press(Keys.Left);
            Press(Keys.Left);
            Press(Keys.Left);
            Press(Keys.Down);
            Assert.Equal(" 9", box.Text);
            Press(Keys.Enter);
            Assert.Equal(TextBoxControl.TextInputMode.View, box.InputMode);
        }
    }
}
