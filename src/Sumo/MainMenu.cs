/*
 * Lays out five large centred buttons in a column and links each button's click to a handler. Four
 * handlers ask the menu manager for a menu of a given type and push it over this one. The last one
 * ends the game.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// The menu that press start opens: single player, multiplayer, how to play, options and exit.
    /// Back returns to the title.
    /// </summary>
    public class MainMenu : Menu
    {
        public MainMenu(SumoGame game, string title)
            : base(game, title)
        {
            // The y values fall from 2 to -2 as the tab indices rise from 0 to 4, so up and down
            // move the focus in the same order the rows appear on screen.
            AddButton("single player", "play missions against bots and win medals", 2.0f, 0, SinglePlayerClick);
            AddButton("multiplayer", "set up a match for up to four players and bots", 1.0f, 1, MultiplayerClick);
            AddButton("how to play", "learn how to play sumo", 0.0f, 2, HowToPlayClick);
            AddButton("options", "change the audio, video, effects, preferences and bots", -1.0f, 3, OptionsClick);
            AddButton("exit", "leave the game", -2.0f, 4, ExitClick);
        }

        private void SinglePlayerClick(object sender, EventArgs e)
        {
            // AddMenu puts the fetched menu on top; when it closes, this menu comes back beneath
            // it.
            _menuManager.AddMenu(_menuManager.GetMenu(MenuType.SinglePlayer));
        }

        private void MultiplayerClick(object sender, EventArgs e)
        {
            _menuManager.AddMenu(_menuManager.GetMenu(MenuType.ChoosePlayers));
        }

        private void HowToPlayClick(object sender, EventArgs e)
        {
            _menuManager.AddMenu(_menuManager.GetMenu(MenuType.HowToPlay));
        }

        private void OptionsClick(object sender, EventArgs e)
        {
            _menuManager.AddMenu(_menuManager.GetMenu(MenuType.Options));
        }

        private void ExitClick(object sender, EventArgs e)
        {
            // The game exits directly, without closing this menu first.
            _game.Exit();
        }
    }
}
