/*
 * Builds a column of five buttons that each open another options menu through the menu manager,
 * with a back button well below them. The five share one private AddButton, which turns a menu
 * type into a click handler.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Leads to the audio, video, effects and preferences menus and to the bots.
    /// </summary>
    public class OptionsMenu : Menu
    {
        public OptionsMenu(SumoGame game, string title)
            : base(game, title)
        {
            // The buttons sit one unit apart from y = 3 down to y = -1, and their tab indices rise
            // from 1 to 5 in the same top-to-bottom order.
            AddButton("audio", "set the volume of the sound effects and the music", 3.0f, 1, MenuType.Audio);
            AddButton("video", "set the resolution, full screen and screen size", 2.0f, 2, MenuType.Video);
            AddButton("effects", "set the visual effects", 1.0f, 3, MenuType.Effects);
            AddButton("preferences", "set vibration, menu animation, player labels and the camera", 0.0f, 4, MenuType.Preferences);
            AddButton("bots", "view, edit, create and delete bots", -1.0f, 5, MenuType.Bots);

            TextButtonControl backButton = new TextButtonControl(_game)
            {
                Position = new Vector2(0.0f, -6.0f),
                Text = "back",
                Font = _bitmapFont,
                FontSize = FontSize,
                Tint = StandardColour,
                TextAlign = TextAlign.Centre,
                HelpText = "return to the main menu"
            };
            backButton.Click += BackButtonClick;
            // The back button takes tab index 6, after the five menu buttons, and sits at y = -6,
            // leaving a gap below the column.
            AddControl(backButton, 6);
        }

        private void AddButton(string text, string helpText, float y, int tabIndex, MenuType menuType)
        {
            // The lambda captures menuType, so each button opens its own menu, and GetMenu is
            // called on every click rather than once when the button is made.
            AddButton(text, helpText, y, tabIndex, (sender, e) => _menuManager.AddMenu(_menuManager.GetMenu(menuType)));
        }

        private void BackButtonClick(object sender, EventArgs e)
        {
            // The result of OnBack is ignored here.
            OnBack();
        }
    }
}
