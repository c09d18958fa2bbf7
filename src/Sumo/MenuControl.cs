using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Base of every control on a menu. The menu gives it focus, passes on the player's actions
    /// (click, change value, mouse buttons) and draws it through its overlay, so the control moves
    /// and fades with the menu's transition unless its position or scale is locked.
    /// </summary>
    public class MenuControl
    {
        protected SumoGame _game;

        protected MenuOverlay _overlay = new MenuOverlay();

        /// <summary>
        /// While set, up and down go to the control (OnCapturedPreviousControl and
        /// OnCapturedNextControl) instead of moving the focus, and the keyboard's Enter is left to
        /// the control.
        /// </summary>
        protected bool _capturesInput;

        /// <summary>
        /// 0 without focus; with focus it pulses between 0.7 and 1.
        /// </summary>
        protected float _activeValue;

        public Vector2 Position;

        public Colour Tint;

        private bool _hasFocus;

        private int _focusTicks;

        public MenuControl(SumoGame game)
        {
            _game = game;
            Tint = Menu.StandardColour;
            Visible = true;
            RenderState = RenderState.Transparent;
            TabIndex = -1;
        }

        /// <summary>
        /// Shown at the bottom of the menu while the control has focus.
        /// </summary>
        public string HelpText { get; set; }

        /// <summary>
        /// Keeps the control at its position through the menu's transitions.
        /// </summary>
        public bool LockPosition { get; set; }

        /// <summary>
        /// Keeps the control at its size through an exploding transition.
        /// </summary>
        public bool LockScale { get; set; }

        protected MenuOverlay Overlay
        {
            get { return _overlay; }
        }

        /// <summary>
        /// Where the control is drawn now: its position moved by the menu's transition.
        /// </summary>
        protected Vector2 RelativePosition
        {
            get { return LockPosition ? Position : _overlay.Transform(Position); }
        }

        public RenderState RenderState { get; set; }

        /// <summary>
        /// A hidden control is neither drawn nor focused.
        /// </summary>
        public bool Visible { get; set; }

        public bool HasFocus
        {
            get { return _hasFocus; }
        }

        public bool CapturesInput
        {
            get { return _capturesInput; }
        }

        /// <summary>
        /// The control's place in the focus order; -1 when it cannot take focus.
        /// </summary>
        public int TabIndex { get; internal set; }

        public event EventHandler Click;

        public event EventHandler ControlGotFocus;

        public event EventHandler DecreasedValue;

        public event EventHandler IncreasedValue;

        /// <summary>
        /// The area the mouse points at to focus and click the control.
        /// </summary>
        public virtual Rect Bounds
        {
            get { return new Rect(RelativePosition, Vector2.Zero); }
        }

        /// <summary>
        /// What selecting the control does, for the hint line; null shows nothing.
        /// </summary>
        public virtual string AButtonText
        {
            get { return Click != null ? "select" : null; }
        }

        /// <summary>
        /// What left and right do, for the hint line; null shows nothing.
        /// </summary>
        public virtual string LeftRightButtonText
        {
            get { return null; }
        }

        /// <summary>
        /// What up and down do, for the hint line.
        /// </summary>
        public virtual string UpDownButtonText
        {
            get { return "move"; }
        }

        /// <summary>
        /// Clicks the control, as Enter, the A button or a mouse click on it does.
        /// </summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Raises the value, as right does; true (with the change sound and IncreasedValue) when it
        /// changed.
        /// </summary>
        public bool IncreaseValue()
        {
            if (!OnIncreaseValue())
            {
                return false;
            }

            _game.PlaySound("MenuItemChange");
            RaiseIncreasedValue(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Lowers the value, as left does; true (with the change sound and DecreasedValue) when it
        /// changed.
        /// </summary>
        public bool DecreaseValue()
        {
            if (!OnDecreaseValue())
            {
                return false;
            }

            _game.PlaySound("MenuItemChange");
            RaiseDecreasedValue(EventArgs.Empty);
            return true;
        }

        protected void RaiseDecreasedValue(EventArgs e)
        {
            if (DecreasedValue != null)
            {
                DecreasedValue(this, e);
            }
        }

        protected void RaiseIncreasedValue(EventArgs e)
        {
            if (IncreasedValue != null)
            {
                IncreasedValue(this, e);
            }
        }

        public virtual void OnGotFocus()
        {
        }

        public virtual void OnLostFocus()
        {
        }

        protected virtual bool OnCapturedNextControl()
        {
            return false;
        }

        protected virtual bool OnCapturedPreviousControl()
        {
            return false;
        }

        /// <summary>
        /// Raises Click, with the select sound when something listens.
        /// </summary>
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                _game.PlaySound("MenuItemSelect");
                Click(this, e);
            }
        }

        protected virtual bool OnDecreaseValue()
        {
            return false;
        }

        protected virtual void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
        }

        protected virtual bool OnIncreaseValue()
        {
            return false;
        }

        /// <summary>
        /// The left mouse button went down; the focused control hears it wherever the mouse is.
        /// </summary>
        protected virtual void OnMouseDown(EventArgs e)
        {
        }

        /// <summary>
        /// The left mouse button came up; the focused control hears it wherever the mouse is.
        /// </summary>
        protected virtual void OnMouseUp(EventArgs e)
        {
        }

        protected virtual void OnUpdate()
        {
        }

        /// <summary>
        /// The tint to draw with: the pulsing focus colour while focused, faded by the overlay.
        /// </summary>
        protected Colour GetDrawColour()
        {
            Colour colour = Tint;
            if (_hasFocus)
            {
                colour = Menu.FocusColour;
                colour.R *= _activeValue;
                colour.G *= _activeValue;
                colour.B *= _activeValue;
                colour.A = Tint.A;
            }
            colour.A *= _overlay.Opacity;
            return colour;
        }

        /// <summary>
        /// A size as the overlay scales it, unless the control's scale is locked.
        /// </summary>
        protected Vector2 GetDrawSize(Vector2 size)
        {
            return LockScale ? size : size * _overlay.SizeScale;
        }

        internal void SetOverlay(MenuOverlay overlay)
        {
            _overlay = overlay;
        }

        internal bool CapturedNextControl()
        {
            return OnCapturedNextControl();
        }

        internal bool CapturedPreviousControl()
        {
            return OnCapturedPreviousControl();
        }

        internal void MouseDown()
        {
            OnMouseDown(EventArgs.Empty);
        }

        internal void MouseUp()
        {
            OnMouseUp(EventArgs.Empty);
        }

        internal void SetFocus(bool focus)
        {
            if (focus == _hasFocus)
            {
                return;
            }

            _hasFocus = focus;
            _focusTicks = 0;
            _activeValue = focus ? 1.0f : 0.0f;

            if (focus)
            {
                OnGotFocus();
                if (ControlGotFocus != null)
                {
                    ControlGotFocus(this, EventArgs.Empty);
                }
            }
            else
            {
                OnLostFocus();
            }
        }

        internal void Update()
        {
            if (_hasFocus)
            {
                _focusTicks++;
                _activeValue = 0.85f + 0.15f * (float)Math.Cos(_focusTicks * 0.15f);
            }

            OnUpdate();
        }

        internal void Draw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            if (Visible)
            {
                OnDraw(worldSpriteBatch, percentDone);
            }
        }
    }
}
