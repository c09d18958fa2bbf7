/*
 * Pages the bot manager's Profiles list eight rows at a time, each row holding a name button and,
 * at the same spot, either a delete button or a "system bot" label. ShowPage rebuilds every row's
 * text and visibility from the live list when the menu opens, on each update and after a delete,
 * and pulls _page back when the list shrinks. Row handlers keep only their row number and look the
 * bot up through BotAt when clicked, so they act on whatever that row shows at that moment.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Lists the bot profiles a page at a time. Choosing a bot edits it, delete removes an own bot
    /// (a system bot has none), and new bot opens the NewBot menu.
    /// </summary>
    public class BotsMenu : Menu
    {
        private const int RowsPerPage = 8;

        private TextButtonControl[] _botButtons = new TextButtonControl[RowsPerPage];
        private TextButtonControl[] _deleteButtons = new TextButtonControl[RowsPerPage];
        private LabelControl[] _systemLabels = new LabelControl[RowsPerPage];
        private TextButtonControl _moreButton;
        private int _page;

        public BotsMenu(SumoGame game, string title)
            : base(game, title)
        {
            for (int i = 0; i < RowsPerPage; i++)
            {
                // A copy for each pass: the lambdas below would otherwise all share the loop
                // variable and see its final value, RowsPerPage.
                int row = i;
                // Rows run from y = 5 down to y = -2, above the more, new and back buttons at
                // -3.5, -4.5 and -6.
                float y = 5 - i;

                _botButtons[i] = new TextButtonControl(_game) { Position = new Vector2(-0.5f, y), Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreRight, HelpText = "edit this bot" };
                _botButtons[i].Click += (sender, e) => EditBot(row);

                _deleteButtons[i] = new TextButtonControl(_game) { Position = new Vector2(0.5f, y), Text = "delete", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.CentreLeft, HelpText = "delete this bot" };
                _deleteButtons[i].Click += (sender, e) => DeleteBot(row);

                // Shares the delete button's position; ShowPage makes at most one of the two
                // visible in a row.
                _systemLabels[i] = new LabelControl(_game) { Position = new Vector2(0.5f, y), Text = "system bot", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.LabelColour, TextAlign = TextAlign.CentreLeft };

                // Each row's buttons take consecutive indices 2i and 2i+1; the menu's three
                // buttons follow at 16, 17 and 18.
                AddControl(_botButtons[i], 2 * i);
                AddControl(_deleteButtons[i], 2 * i + 1);
                AddControl(_systemLabels[i]);
            }

            _moreButton = new TextButtonControl(_game) { Position = new Vector2(0, -3.5f), Text = "more bots", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "show the next page of bots" };
            _moreButton.Click += this.MoreButtonClick;

            var newButton = new TextButtonControl(_game) { Position = new Vector2(0, -4.5f), Text = "new bot", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "create a bot of your own" };
            newButton.Click += this.NewButtonClick;

            var backButton = new TextButtonControl(_game) { Position = new Vector2(0, -6), Text = "back", Font = _bitmapFont, FontSize = Menu.FontSize, Tint = Menu.StandardColour, TextAlign = TextAlign.Centre, HelpText = "return to the previous menu" };
            backButton.Click += this.BackButtonClick;

            AddControl(_moreButton, 2 * RowsPerPage);
            AddControl(newButton, 2 * RowsPerPage + 1);
            AddControl(backButton, 2 * RowsPerPage + 2);

            ShowPage();
        }

        protected override void OnAddedToManager()
        {
            // The list may have changed while other menus covered this one, so the rows are
            // refreshed before showing.
            ShowPage();
        }

        /// <summary>
        /// Bots come and go in the menus opened from here, so the rows follow the profiles each
        /// frame.
        /// </summary>
        protected override void OnUpdate()
        {
            ShowPage();
        }

        protected override bool OnBack()
        {
            Close();
            return true;
        }

        /// <summary>
        /// The bot shown in a row of the current page, or null for an empty row.
        /// </summary>
        private BotProfile BotAt(int row)
        {
            // Row 3 on page 1 is index 11; past the end of the list the row is empty.
            int index = _page * RowsPerPage + row;
            return index < _game.BotProfileManager.Profiles.Count ? _game.BotProfileManager.Profiles[index] : null;
        }

        private void ShowPage()
        {
            // Ceiling division with at least one page: 17 profiles give (17 + 7) / 8 = 3 pages,
            // and no profiles give 1.
            int pages = Math.Max(1, (_game.BotProfileManager.Profiles.Count + RowsPerPage - 1) / RowsPerPage);
            // If bots were removed so that the current page no longer exists, the last page shows
            // instead, e.g. page 2 with 16 profiles becomes page 1.
            _page = Math.Min(_page, pages - 1);
            _moreButton.Visible = pages > 1;

            for (int i = 0; i < RowsPerPage; i++)
            {
                BotProfile botProfile = BotAt(i);
                _botButtons[i].Visible = botProfile != null;
                _botButtons[i].Text = botProfile != null ? botProfile.Name : String.Empty;
                _deleteButtons[i].Visible = botProfile != null && !botProfile.SystemBot;
                _systemLabels[i].Visible = botProfile != null && botProfile.SystemBot;
            }
        }

        private void EditBot(int row)
        {
            BotProfile botProfile = BotAt(row);
            if (botProfile == null)
                return;

            // The profile is set on the menu before AddMenu shows it.
            var editBotMenu = (EditBotMenu)_menuManager.GetMenu(MenuType.EditBot);
            editBotMenu.BotProfile = botProfile;
            _menuManager.AddMenu(editBotMenu);
        }

        private void DeleteBot(int row)
        {
            BotProfile botProfile = BotAt(row);
            // The manager refuses system bots and bots no longer in its list, leaving the page
            // unchanged.
            if (botProfile != null && _game.BotProfileManager.Delete(botProfile))
                ShowPage();
        }

        private void MoreButtonClick(Object sender, EventArgs e)
        {
            _page++;
            // Wraps to the first page after the last: with 17 profiles, page 2 becomes 3, and 24
            // >= 17 sends it back to 0.
            if (_page * RowsPerPage >= _game.BotProfileManager.Profiles.Count)
                _page = 0;
            ShowPage();
        }

        private void NewButtonClick(Object sender, EventArgs e)
        {
            _menuManager.AddMenu(_menuManager.GetMenu(MenuType.NewBot));
        }

        private void BackButtonClick(Object sender, EventArgs e)
        {
            OnBack();
        }
    }
}
