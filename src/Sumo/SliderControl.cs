using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A value from 0 to 1 shown as a bar that starts at the position and is Size long. Left and
    /// right step it by a tenth (to the nearest tenth) and stop at 0 and 1; the mouse sets it where
    /// the bar is pressed and while it is dragged.
    /// </summary>
    public class SliderControl : MenuControl
    {
        private const float Step = 0.1f;

        public Vector2 Size;

        private float _value;

        private bool _dragging;

        public SliderControl(SumoGame game)
            : base(game)
        {
        }

        /// <summary>
        /// Kept within 0 and 1.
        /// </summary>
        public float Value
        {
            get { return _value; }
            set { _value = MathHelper.Clamp(value, 0.0f, 1.0f); }
        }

        public override string LeftRightButtonText
        {
            get { return "change value"; }
        }

        public override Rect Bounds
        {
            get
            {
                Vector2 position = RelativePosition;
                float halfHeight = Math.Max(Size.Y, 0.6f) / 2.0f;
                return new Rect(position.Y + halfHeight, position.X, position.Y - halfHeight, position.X + Size.X);
            }
        }

        protected override bool OnIncreaseValue()
        {
            // The small margin keeps a value such as 0.3 (stored a hair under) stepping to 0.4.
            return SetValue((float)Math.Floor(_value / Step + 1.001f) * Step);
        }

        protected override bool OnDecreaseValue()
        {
            return SetValue((float)Math.Ceiling(_value / Step - 1.001f) * Step);
        }

        protected override void OnMouseDown(EventArgs e)
        {
            if (!Bounds.Contains(_game.MenuManager.MousePosition))
            {
                return;
            }

            _dragging = true;
            if (SetValueFromMouse())
            {
                _game.PlaySound("MenuItemChange");
            }
        }

        protected override void OnUpdate()
        {
            if (!_dragging)
            {
                return;
            }

            if (InputHelper.MouseLeftButtonPressed)
            {
                SetValueFromMouse();
            }
            else
            {
                _dragging = false;
            }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            TextureInfo textureInfo = _game.TextureManager.GetTextureInfo("Bar");
            if (textureInfo == null)
            {
                return;
            }

            Colour colour = GetDrawColour();
            Colour background = colour;
            background.A *= 0.25f;
            Vector2 position = RelativePosition;
            Vector2 size = GetDrawSize(Size);

            worldSpriteBatch.Draw(new QuadStruct(new Vector2(position.X + size.X / 2.0f, position.Y), size, 0.0f), textureInfo.TextureId, textureInfo.SourceRect, background.ToColor(), RenderState);
            if (_value > 0.0f)
            {
                worldSpriteBatch.Draw(new QuadStruct(new Vector2(position.X + size.X * _value / 2.0f, position.Y), new Vector2(size.X * _value, size.Y), 0.0f), textureInfo.TextureId, textureInfo.SourceRect, colour.ToColor(), RenderState);
            }
            // The marker at the value stands a little above and below the bar.
            worldSpriteBatch.Draw(new QuadStruct(new Vector2(position.X + size.X * _value, position.Y), new Vector2(0.15f, size.Y * 1.6f), 0.0f), textureInfo.TextureId, textureInfo.SourceRect, colour.ToColor(), RenderState);
        }

        /// <summary>
        /// Sets the value and says whether it changed.
        /// </summary>
        private bool SetValue(float value)
        {
            float old = _value;
            Value = value;
            return _value != old;
        }

        /// <summary>
        /// Sets the value from the mouse's place along the bar, raising the event of the way it
        /// moved.
        /// </summary>
        private bool SetValueFromMouse()
        {
            if (Size.X <= 0.0f)
            {
                return false;
            }

            float old = _value;
            if (!SetValue((_game.MenuManager.MousePosition.X - RelativePosition.X) / Size.X))
            {
                return false;
            }

            if (_value > old)
            {
                RaiseIncreasedValue(EventArgs.Empty);
            }
            else
            {
                RaiseDecreasedValue(EventArgs.Empty);
            }
            return true;
        }
    }
}
