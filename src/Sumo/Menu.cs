using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A screen of controls with a title at the top and the focused control's help at the bottom.
    /// Controls added with a tab index of 0 or more take focus in the order of their indices; up and
    /// down move the focus through them and wrap at the ends. The menu manager keeps the menus in a
    /// stack, passes the player's actions to the top one and draws the menus through their overlay,
    /// which follows the AnimateMenus transition chosen in the settings.
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// Frames that a transition in or out takes.
        /// </summary>
        private const float TransitionFrames = 20.0f;

        protected static readonly Vector2 FontSize = new Vector2(0.45f, 0.6f);

        protected static readonly Vector2 SmallFontSize = new Vector2(0.3f, 0.4f);

        protected static readonly Colour CaptionColour = new Colour(1.0f, 0.85f, 0.45f, 1.0f);

        public static readonly Colour FocusColour = new Colour(1.0f, 0.55f, 0.1f, 1.0f);

        protected static readonly Colour LabelColour = new Colour(0.45f, 0.65f, 1.0f, 1.0f);

        public static readonly Colour StandardColour = new Colour(0.9f, 0.9f, 0.9f, 1.0f);

        protected SumoGame _game;

        protected BitmapFont _bitmapFont;

        protected MenuManager _menuManager;

        private readonly string _title;

        private readonly List<MenuControl> _controls = new List<MenuControl>();

        /// <summary>
        /// The focusable controls in focus order.
        /// </summary>
        private readonly List<MenuControl> _focusOrder = new List<MenuControl>();

        private readonly MenuOverlay _overlay = new MenuOverlay();

        private MenuControl _focused;

        /// <summary>
        /// 0 hidden to 1 shown; it moves towards 1 while the menu is on top and towards 0 while it
        /// is covered or closing.
        /// </summary>
        private float _transition;

        /// <summary>
        /// Which side a smooth transition slides from or to: 1 the right, -1 the left.
        /// </summary>
        private int _side = 1;

        private bool _wasTop;

        private bool _closing;

        public Menu(SumoGame game, string title)
        {
            _game = game;
            _menuManager = game.MenuManager;
            _bitmapFont = game.FontManager.GetBitmapFont("Standard");
            _title = title;
        }

        protected MenuManager MenuManager
        {
            get { return _menuManager; }
        }

        /// <summary>
        /// Whether back (Escape, the B button) reaches OnBack; a menu that refuses it stays open.
        /// </summary>
        public virtual bool AllowsBack
        {
            get { return true; }
        }

        public string Title
        {
            get { return _title; }
        }

        public MenuControl FocusedControl
        {
            get { return _focused; }
        }

        public bool IsClosing
        {
            get { return _closing; }
        }

        /// <summary>
        /// Closed and fully faded out, so the manager drops it.
        /// </summary>
        internal bool IsFinished
        {
            get { return _closing && _transition <= 0.0f; }
        }

        /// <summary>
        /// Adds a control that takes no focus.
        /// </summary>
        protected void AddControl(MenuControl control)
        {
            AddControl(control, -1);
        }

        /// <summary>
        /// Adds a control at a place in the focus order, or none for -1. A control goes before any
        /// added earlier with the same index, so a back button added last with index 0 comes first
        /// and the rows given 0, 1, 2... follow it down the screen.
        /// </summary>
        protected void AddControl(MenuControl control, int tabIndex)
        {
            control.SetOverlay(_overlay);
            control.TabIndex = tabIndex;
            _controls.Add(control);

            if (tabIndex >= 0)
            {
                int index = _focusOrder.FindIndex(c => c.TabIndex >= tabIndex);
                _focusOrder.Insert(index < 0 ? _focusOrder.Count : index, control);
            }
        }

        /// <summary>
        /// Adds one of a column of large centred entries, as the main and options menus list them.
        /// </summary>
        protected void AddButton(string text, string helpText, float y, int tabIndex, EventHandler click)
        {
            TextButtonControl button = new TextButtonControl(_game)
            {
                Position = new Vector2(0.0f, y),
                Text = text,
                Font = _bitmapFont,
                FontSize = FontSize * 1.25f,
                Tint = StandardColour,
                TextAlign = TextAlign.Centre,
                HelpText = helpText
            };
            button.Click += click;
            AddControl(button, tabIndex);
        }

        /// <summary>
        /// Closes the menu: it fades out and the one beneath comes back.
        /// </summary>
        protected void Close()
        {
            _menuManager.CloseMenu(this);
        }

        /// <summary>
        /// Runs each time the menu is added to the manager, before the focus goes to its first
        /// control.
        /// </summary>
        protected virtual void OnAddedToManager()
        {
        }

        /// <summary>
        /// Back closes the menu unless a menu does something else; true when back was handled.
        /// </summary>
        protected virtual bool OnBack()
        {
            Close();
            return true;
        }

        /// <summary>
        /// Runs when the menu is closed, before the settings are saved.
        /// </summary>
        public virtual void OnClosed()
        {
        }

        /// <summary>
        /// Runs every update while the menu is in the manager, whether or not it is on top.
        /// </summary>
        protected virtual void OnUpdate()
        {
        }

        /// <summary>
        /// Moves the focus to the control, playing the focus sound when asked.
        /// </summary>
        public void SetFocus(MenuControl control, bool playSound)
        {
            if (control == _focused)
            {
                return;
            }

            if (_focused != null)
            {
                _focused.SetFocus(false);
            }

            _focused = control;

            if (_focused != null)
            {
                if (playSound)
                {
                    _game.PlaySound("MenuItemGotFocus");
                }
                _focused.SetFocus(true);
            }
        }

        internal void AddedToManager()
        {
            _closing = false;
            _side = 1;
            _wasTop = true;
            OnAddedToManager();
            SetFocus(null, false);
            SetFocus(NextFocusable(-1, 1), false);
        }

        internal void BeginClose()
        {
            _closing = true;
            _side = 1;
            SetFocus(null, false);
        }

        /// <summary>
        /// Handles back: refused when the menu does not allow it.
        /// </summary>
        internal bool Back()
        {
            if (!AllowsBack)
            {
                return false;
            }

            return OnBack();
        }

        /// <summary>
        /// Moves the focus on (1) or back (-1), or passes the move to a control that captures
        /// input.
        /// </summary>
        internal void MoveFocus(int direction)
        {
            if (_focused != null && _focused.CapturesInput)
            {
                bool changed = direction > 0 ? _focused.CapturedNextControl() : _focused.CapturedPreviousControl();
                if (changed)
                {
                    _game.PlaySound("MenuItemChange");
                }
                return;
            }

            // A focused control that was hidden is passed over, and so is any other.
            int start = _focused != null ? _focusOrder.IndexOf(_focused) : -1;
            MenuControl next = NextFocusable(start, direction);
            if (next != null)
            {
                SetFocus(next, next != _focused);
            }
        }

        /// <summary>
        /// The mouse moved: the control under it takes the focus.
        /// </summary>
        internal void MouseMoved(Vector2 position)
        {
            MenuControl control = ControlAt(position);
            if (control != null && !(_focused != null && _focused.CapturesInput))
            {
                SetFocus(control, true);
            }
        }

        internal MenuControl MouseDown(Vector2 position)
        {
            if (_focused != null)
            {
                _focused.MouseDown();
            }
            return ControlAt(position);
        }

        /// <summary>
        /// The mouse button came up: a control pressed and released under the mouse is clicked.
        /// </summary>
        internal void MouseUp(Vector2 position, MenuControl pressed)
        {
            if (_focused != null)
            {
                _focused.MouseUp();
            }

            MenuControl control = ControlAt(position);
            if (control != null && control == pressed)
            {
                control.PerformClick();
            }
        }

        internal void Update(bool isTop)
        {
            if (isTop != _wasTop && !_closing)
            {
                // Covered, it leaves to the left; uncovered, it comes back from there.
                _side = -1;
            }
            _wasTop = isTop;

            float target = isTop && !_closing ? 1.0f : 0.0f;
            AnimateMenus style = _game.EnvironmentSettings.AnimatedMenus;
            float step = style == AnimateMenus.Off ? 1.0f : 1.0f / TransitionFrames;
            _transition = target > _transition ? Math.Min(target, _transition + step) : Math.Max(target, _transition - step);
            _overlay.Set(style, _transition, _side);

            OnUpdate();

            if (isTop && !_closing)
            {
                foreach (MenuControl control in _controls.ToArray())
                {
                    control.Update();
                }

                if (_focused != null && !_focused.Visible)
                {
                    MoveFocus(1);
                }
            }
        }

        internal void Draw(WorldSpriteBatch worldSpriteBatch)
        {
            if (_transition <= 0.0f)
            {
                return;
            }

            foreach (MenuControl control in _controls)
            {
                control.Draw(worldSpriteBatch, _transition);
            }

            if (_bitmapFont == null)
            {
                return;
            }

            DrawText(worldSpriteBatch, new Vector2(0.0f, 7.6f), FontSize * 1.5f, _title, CaptionColour);

            if (_focused != null)
            {
                DrawText(worldSpriteBatch, new Vector2(0.0f, -7.9f), SmallFontSize, _focused.HelpText, LabelColour);
                DrawText(worldSpriteBatch, new Vector2(0.0f, -8.9f), SmallFontSize * 0.8f, GetHints(), StandardColour);
            }
        }

        /// <summary>
        /// The line of what the keys and buttons do now, e.g. "up/down move   enter select   escape
        /// back".
        /// </summary>
        private string GetHints()
        {
            List<string> hints = new List<string>();
            if (_focusOrder.Count > 1 || _focused.CapturesInput)
            {
                AddHint(hints, "up/down", _focused.UpDownButtonText);
            }
            AddHint(hints, "left/right", _focused.LeftRightButtonText);
            AddHint(hints, "enter/a", _focused.AButtonText);
            if (AllowsBack && _menuManager.GlobalActionsEnabled)
            {
                AddHint(hints, "escape/b", "back");
            }
            return string.Join("   ", hints);
        }

        private static void AddHint(List<string> hints, string keys, string action)
        {
            if (!string.IsNullOrEmpty(action))
            {
                hints.Add(keys + " " + action);
            }
        }

        private void DrawText(WorldSpriteBatch worldSpriteBatch, Vector2 position, Vector2 fontSize, string text, Colour colour)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            colour.A *= _overlay.Opacity;
            worldSpriteBatch.DrawString(_bitmapFont, _overlay.Transform(position), fontSize * _overlay.SizeScale, text, TextAlign.Centre, colour.ToColor(), RenderState.Transparent);
        }

        /// <summary>
        /// The visible focusable control under the position, if any.
        /// </summary>
        private MenuControl ControlAt(Vector2 position)
        {
            foreach (MenuControl control in _focusOrder)
            {
                if (control.Visible && control.Bounds.Contains(position))
                {
                    return control;
                }
            }
            return null;
        }

        /// <summary>
        /// The next visible focusable control after the index in the direction, wrapping round;
        /// null when none is visible.
        /// </summary>
        private MenuControl NextFocusable(int index, int direction)
        {
            int count = _focusOrder.Count;
            if (index < 0 && direction < 0)
            {
                index = count;
            }

            for (int i = 1; i <= count; i++)
            {
                MenuControl control = _focusOrder[((index + i * direction) % count + count) % count];
                if (control.Visible)
                {
                    return control;
                }
            }
            return null;
        }
    }
}
