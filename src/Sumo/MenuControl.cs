using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class MenuControl
    {
        protected SumoGame _game;

        protected MenuOverlay _overlay;

        protected bool _capturesInput;

        protected float _activeValue;

        public Vector2 Position;

        public Colour Tint;

        public MenuControl(SumoGame game)
        {
        }

        public string HelpText { get; set; }

        public bool LockPosition { get; set; }

        public bool LockScale { get; set; }

        protected MenuOverlay Overlay { get; set; }

        protected Vector2 RelativePosition { get; set; }

        public RenderState RenderState { get; set; }

        public bool Visible { get; set; }

        public event EventHandler Click;

        public event EventHandler ControlGotFocus;

        public event EventHandler DecreasedValue;

        public event EventHandler IncreasedValue;

        public virtual Rect Bounds { get; set; }

        public virtual string AButtonText { get; set; }

        public virtual string LeftRightButtonText { get; set; }

        public virtual string UpDownButtonText { get; set; }

        protected void RaiseDecreasedValue(EventArgs e)
        {
            throw new NotImplementedException();
        }

        protected void RaiseIncreasedValue(EventArgs e)
        {
            throw new NotImplementedException();
        }

        public virtual void OnGotFocus()
        {
            throw new NotImplementedException();
        }

        public virtual void OnLostFocus()
        {
            throw new NotImplementedException();
        }

        protected virtual bool OnCapturedNextControl()
        {
            throw new NotImplementedException();
        }

        protected virtual bool OnCapturedPreviousControl()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnClick(EventArgs e)
        {
            throw new NotImplementedException();
        }

        protected virtual bool OnDecreaseValue()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            throw new NotImplementedException();
        }

        protected virtual bool OnIncreaseValue()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnMouseDown(EventArgs e)
        {
            throw new NotImplementedException();
        }

        protected virtual void OnMouseUp(EventArgs e)
        {
            throw new NotImplementedException();
        }

        protected virtual void OnUpdate()
        {
            throw new NotImplementedException();
        }
    }
}
