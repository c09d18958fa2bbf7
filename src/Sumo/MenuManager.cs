using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// Keeps the open menus in a stack and runs them: the top one takes the player's actions from
    /// the keyboard (arrows, Enter, Escape), any game pad (d-pad or left stick, A, B or Back, Start)
    /// and the mouse (the pointer focuses what it is over, a click clicks it). Each menu is made
    /// once, the first time GetMenu asks for it, and reused after. The manager also shows the busy
    /// box, remembers the primary controller, and lays the screen-size setting over the viewport.
    /// </summary>
    public class MenuManager
    {
        /// <summary>
        /// What the player can do on a menu.
        /// </summary>
        public enum MenuAction
        {
            Up,
            Down,
            Left,
            Right,
            Select,
            Start,
            Back
        }

        /// <summary>
        /// Frames a direction is held before it repeats, and frames between repeats.
        /// </summary>
        private const int RepeatDelay = 24;
        private const int RepeatInterval = 5;

        private static readonly Keys[] DirectionKeys = { Keys.Up, Keys.Down, Keys.Left, Keys.Right };
        private static readonly Buttons[] DirectionPadButtons = { Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        private static readonly Buttons[] DirectionStickButtons = { Buttons.LeftThumbstickUp, Buttons.LeftThumbstickDown, Buttons.LeftThumbstickLeft, Buttons.LeftThumbstickRight };

        private SumoGame _game;

        private readonly List<Menu> _menus = new List<Menu>();

        private readonly Dictionary<MenuType, Menu> _createdMenus = new Dictionary<MenuType, Menu>();

        private MousePointer _mousePointer;

        private bool _mouseVisible;

        private MenuControl _pressedControl;

        /// <summary>
        /// The controller of the latest action: a pad's index, or 0 for the keyboard and mouse.
        /// </summary>
        private int _lastControllerId;

        /// <summary>
        /// The direction (an index into DirectionKeys) held now, or -1, and for how many frames.
        /// </summary>
        private int _heldDirection = -1;
        private int _heldTicks;

        /// <summary>
        /// Set by Ready, which may come from a web request's thread; the busy box closes on the next
        /// update.
        /// </summary>
        private volatile bool _readyRequested;

        public MenuManager(SumoGame game)
        {
            _game = game;
            PrimaryControllerId = -1;
            PrimaryNavigation = ControlType.GamePadKeyboard;
            GlobalActionsEnabled = true;
        }

        public void LoadContent()
        {
            _mousePointer = new MousePointer(_game, this);
        }

        /// <summary>
        /// Whether back is allowed; a text box being edited turns it off.
        /// </summary>
        public bool GlobalActionsEnabled { get; set; }

        /// <summary>
        /// The mouse pointer in world units.
        /// </summary>
        public Vector2 MousePosition
        {
            get { return _mousePointer != null ? _mousePointer.WorldPosition : Vector2.Zero; }
        }

        /// <summary>
        /// The controller that pressed start on the title, or -1 before that.
        /// </summary>
        public int PrimaryControllerId { get; private set; }

        /// <summary>
        /// How the player drives the menus now: the mouse, or the keyboard and pads.
        /// </summary>
        public ControlType PrimaryNavigation { get; private set; }

        /// <summary>
        /// The top menu that is not closing, or null when none is open.
        /// </summary>
        public Menu TopMenu
        {
            get
            {
                for (int i = _menus.Count - 1; i >= 0; i--)
                {
                    if (!_menus[i].IsClosing)
                    {
                        return _menus[i];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Every menu in the stack, the top last, closing ones included.
        /// </summary>
        public IList<Menu> Menus
        {
            get { return _menus.AsReadOnly(); }
        }

        public void Update()
        {
            ApplyScreenSize();

            if (_readyRequested)
            {
                _readyRequested = false;
                Menu busyBox;
                if (_createdMenus.TryGetValue(MenuType.BusyBox, out busyBox) && _menus.Contains(busyBox))
                {
                    CloseMenu(busyBox);
                }
            }

            if (_mousePointer != null)
            {
                _mousePointer.Update();
            }

            // The controls update before the input is read, and a control that captured input as
            // the frame began keeps the keyboard's Enter: a text box that Enter just put into edit
            // mode does not see the same press as the end of its editing, and one that Enter took
            // out of edit mode is not clicked straight back into it.
            Menu top = TopMenu;
            bool captured = top != null && top.FocusedControl != null && top.FocusedControl.CapturesInput;

            foreach (Menu menu in _menus.ToArray())
            {
                menu.Update(menu == top);
            }

            if (TopMenu != null)
            {
                ReadInput(!captured);
            }

            _menus.RemoveAll(menu => menu.IsFinished);
        }

        public void Draw()
        {
            if (_menus.Count == 0)
            {
                return;
            }

            _game.WorldSpriteBatch.Begin(_game.EffectManager.GetEffect("BasicEffect"));
            foreach (Menu menu in _menus)
            {
                menu.Draw(_game.WorldSpriteBatch);
            }
            _game.WorldSpriteBatch.End();

            if (_mouseVisible && TopMenu != null && _mousePointer != null)
            {
                _mousePointer.Draw(1.0f);
            }
        }

        /// <summary>
        /// Puts the menu on top of the stack (moving it there if it is already in it).
        /// </summary>
        public void AddMenu(Menu menu)
        {
            if (menu == null)
            {
                return;
            }

            _menus.Remove(menu);
            _menus.Add(menu);
            GlobalActionsEnabled = true;
            menu.AddedToManager();
        }

        /// <summary>
        /// Shows the busy box with the message until Ready is called.
        /// </summary>
        public void Busy(string message)
        {
            _readyRequested = false;
            BusyBoxMenu busyBox = (BusyBoxMenu)GetMenu(MenuType.BusyBox);
            busyBox.Message = message;
            if (TopMenu != busyBox)
            {
                AddMenu(busyBox);
            }
        }

        /// <summary>
        /// Closes the busy box; safe to call from another thread.
        /// </summary>
        public void Ready()
        {
            _readyRequested = true;
        }

        /// <summary>
        /// Closes every menu, as a match starts.
        /// </summary>
        public void CloseAllMenus()
        {
            foreach (Menu menu in _menus.ToArray())
            {
                CloseMenu(menu, false);
            }
            _game.StorageManager.SaveSettings();
        }

        /// <summary>
        /// Closes the menu: OnClosed runs, the settings are saved, and it fades out.
        /// </summary>
        public void CloseMenu(Menu menu)
        {
            CloseMenu(menu, true);
        }

        /// <summary>
        /// The menu of the type, made the first time it is asked for; null for a type that has no
        /// menu yet, which AddMenu ignores.
        /// </summary>
        public Menu GetMenu(MenuType menuType)
        {
            Menu menu;
            if (!_createdMenus.TryGetValue(menuType, out menu))
            {
                menu = CreateMenu(menuType);
                if (menu != null)
                {
                    _createdMenus[menuType] = menu;
                }
            }
            return menu;
        }

        /// <summary>
        /// Makes the controller of the latest action the primary one: the pad that pressed start,
        /// or 0 (player one) for the keyboard and mouse.
        /// </summary>
        public void SetPrimaryControllerId()
        {
            PrimaryControllerId = _lastControllerId;
        }

        /// <summary>
        /// Does an action on the top menu, as the keyboard and pads do; the controller id says which
        /// controller did it (0 for the keyboard).
        /// </summary>
        public void PerformAction(MenuAction action, int controllerId = 0)
        {
            Menu menu = TopMenu;
            if (menu == null)
            {
                return;
            }

            _lastControllerId = controllerId;
            PrimaryNavigation = ControlType.GamePadKeyboard;
            _mouseVisible = false;
            MenuControl focused = menu.FocusedControl;

            switch (action)
            {
                case MenuAction.Up:
                    menu.MoveFocus(-1);
                    break;
                case MenuAction.Down:
                    menu.MoveFocus(1);
                    break;
                case MenuAction.Left:
                    if (focused != null)
                    {
                        focused.DecreaseValue();
                    }
                    break;
                case MenuAction.Right:
                    if (focused != null)
                    {
                        focused.IncreaseValue();
                    }
                    break;
                case MenuAction.Select:
                    if (focused != null)
                    {
                        focused.PerformClick();
                    }
                    break;
                case MenuAction.Start:
                    TextButtonControl button = focused as TextButtonControl;
                    if (button != null && button.StartToSelect)
                    {
                        button.PerformClick();
                    }
                    break;
                case MenuAction.Back:
                    if (GlobalActionsEnabled)
                    {
                        menu.Back();
                    }
                    break;
            }
        }

        /// <summary>
        /// One line per menu type; a new menu type needs one more line. GetMenu gives null for the
        /// types that have none (the feature-locked screen is made by SumoGame with its message).
        /// </summary>
        private Menu CreateMenu(MenuType menuType)
        {
            switch (menuType)
            {
                case MenuType.Intro: return new IntroMenu(_game, string.Empty);
                case MenuType.Main: return new MainMenu(_game, "main menu");
                case MenuType.Options: return new OptionsMenu(_game, "options");
                case MenuType.Audio: return new AudioMenu(_game, "audio");
                case MenuType.Video: return new VideoMenu(_game, "video");
                case MenuType.Effects: return new EffectsMenu(_game, "effects");
                case MenuType.Preferences: return new PreferencesMenu(_game, "preferences");
                case MenuType.HowToPlay: return new HowToPlayMenu(_game, "how to play");
                case MenuType.SinglePlayer: return new SinglePlayerMenu(_game, "single player");
                case MenuType.ChoosePlayers: return new ChoosePlayersMenu(_game, "choose players");
                case MenuType.ChooseBots: return new ChooseBotsMenu(_game, "choose bots");
                case MenuType.TeamSetup: return new TeamSetupMenu(_game, "team setup");
                case MenuType.PlayerSetup: return new PlayerSetupMenu(_game, "player setup");
                case MenuType.GameOptions: return new GameOptionsMenu(_game, "game options");
                case MenuType.EditBot: return new EditBotMenu(_game, "edit bot");
                case MenuType.Pause: return new PauseMenu(_game, "paused");
                case MenuType.Results: return new ResultsMenu(_game, "results");
                case MenuType.Bots: return new BotsMenu(_game, "bots");
                case MenuType.NewBot: return new NewBotMenu(_game, "new bot");
                case MenuType.BusyBox: return new BusyBoxMenu(_game, "please wait");
                default: return null;
            }
        }

        private void CloseMenu(Menu menu, bool saveSettings)
        {
            if (menu.IsClosing || !_menus.Contains(menu))
            {
                return;
            }

            menu.BeginClose();
            menu.OnClosed();
            if (saveSettings)
            {
                _game.StorageManager.SaveSettings();
            }
        }

        /// <summary>
        /// Turns this frame's keyboard, pad and mouse input into actions on the top menu; Enter
        /// selects only when keyboardSelects is set.
        /// </summary>
        private void ReadInput(bool keyboardSelects)
        {
            ReadDirections();

            if (keyboardSelects && InputHelper.KeyboardKeyJustPressed(Keys.Enter))
            {
                PerformAction(MenuAction.Select);
            }
            else if (InputHelper.KeyboardKeyJustPressed(Keys.Escape))
            {
                PerformAction(MenuAction.Back);
            }

            for (int i = 0; i < 4; i++)
            {
                PlayerIndex pad = (PlayerIndex)i;
                if (InputHelper.GamePadButtonJustPressed(pad, Buttons.A))
                {
                    PerformAction(MenuAction.Select, i);
                }
                else if (InputHelper.GamePadButtonJustPressed(pad, Buttons.Start))
                {
                    PerformAction(MenuAction.Start, i);
                }
                else if (InputHelper.GamePadButtonJustPressed(pad, Buttons.B) || InputHelper.GamePadButtonJustPressed(pad, Buttons.Back))
                {
                    PerformAction(MenuAction.Back, i);
                }
            }

            ReadMouse();
        }

        /// <summary>
        /// A direction acts when it is pressed, and again and again while it is held.
        /// </summary>
        private void ReadDirections()
        {
            int held = -1;
            int controllerId = 0;
            for (int d = 0; d < DirectionKeys.Length && held < 0; d++)
            {
                if (InputHelper.KeyboardKeyPressed(DirectionKeys[d]))
                {
                    held = d;
                }

                for (int i = 0; i < 4 && held < 0; i++)
                {
                    if (InputHelper.GamePadButtonPressed((PlayerIndex)i, DirectionPadButtons[d]) || InputHelper.GamePadButtonPressed((PlayerIndex)i, DirectionStickButtons[d]))
                    {
                        held = d;
                        controllerId = i;
                    }
                }
            }

            if (held != _heldDirection)
            {
                _heldDirection = held;
                _heldTicks = 0;
            }
            else if (held >= 0)
            {
                _heldTicks++;
            }

            if (held >= 0 && (_heldTicks == 0 || (_heldTicks >= RepeatDelay && (_heldTicks - RepeatDelay) % RepeatInterval == 0)))
            {
                PerformAction((MenuAction)held, controllerId);
            }
        }

        private void ReadMouse()
        {
            if (InputHelper.MouseXMovement != 0 || InputHelper.MouseYMovement != 0)
            {
                _mouseVisible = true;
                TopMenu.MouseMoved(MousePosition);
            }

            if (InputHelper.MouseLeftButtonJustPressed)
            {
                _lastControllerId = 0;
                PrimaryNavigation = ControlType.Mouse;
                _mouseVisible = true;
                _pressedControl = TopMenu.MouseDown(MousePosition);
            }
            else if (InputHelper.MouseLeftButtonJustReleased && TopMenu != null)
            {
                MenuControl pressed = _pressedControl;
                _pressedControl = null;
                TopMenu.MouseUp(MousePosition, pressed);
            }
        }

        /// <summary>
        /// Shrinks the viewport about the centre by the screen-size setting (0 gives three
        /// quarters of the window, 1 all of it), for screens that crop the picture's edges.
        /// </summary>
        private void ApplyScreenSize()
        {
            if (_game.GraphicsDevice == null)
            {
                return;
            }

            PresentationParameters parameters = _game.GraphicsDevice.PresentationParameters;
            float scale = 0.75f + 0.25f * MathHelper.Clamp(_game.EnvironmentSettings.ScreenSize, 0.0f, 1.0f);
            int width = (int)(parameters.BackBufferWidth * scale);
            int height = (int)(parameters.BackBufferHeight * scale);
            Viewport viewport = new Viewport((parameters.BackBufferWidth - width) / 2, (parameters.BackBufferHeight - height) / 2, width, height);

            if (_game.GraphicsDevice.Viewport.Bounds != viewport.Bounds)
            {
                _game.GraphicsDevice.Viewport = viewport;
            }
        }
    }
}
