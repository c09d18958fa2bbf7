/*
 * Shows a medal image that fades in, holds, then fades out after each call to Show. A small state
 * machine drives the fade: dormant, showing over 10 updates, visible for 60, hiding over 60, then
 * dormant again. Each state writes the control's private _fade, and OnDraw multiplies the tint's
 * alpha by it and by the overlay opacity, drawing nothing while the result is zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class MedalGainedControl : MenuControl
    {
        public Vector2 Size;
        public float Rotation;
        public TextureInfo TextureInfo;

        /// <summary>
        /// The fade factor, from 0 to 1, applied to alpha when drawing.
        /// </summary>
        private float _fade;
        /// <summary>
        /// The current state; its Update runs once per control update.
        /// </summary>
        private MedalGainedState _state;

        public MedalGainedControl(SumoGame game)
            : base(game)
        {
            // Starts dormant with _fade at 0, so nothing is drawn until Show is called.
            ChangeState(DormantState);
        }

        public override Rect Bounds
        {
            // Position is the centre of the medal, so the rectangle starts half a size up and left
            // of it.
            get { return new Rect(Position - Size / 2.0f, Size); }
        }

        protected override void OnUpdate()
        {
            _state.Update(this);
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            Colour tint = Tint;
            tint.A *= Overlay.Opacity * _fade;
            if (tint.A <= 0.0f)
                return;

            Vector2 size;
            // In explode mode the medal shrinks from three times its size to its normal size as
            // the overlay opacity rises from 0 to 1.
            if (_game.EnvironmentSettings.AnimatedMenus == AnimateMenus.Explode && !LockScale)
                size = VectorHelper.Lerp(3.0f * Size, Size, Overlay.Opacity);
            else
                size = Size;
            QuadStruct quad = new QuadStruct(RelativePosition, size, Rotation);
            worldSpriteBatch.Draw(quad, TextureInfo.TextureId, TextureInfo.SourceRect, tint.ToColor(), RenderState);
        }

        private void ChangeState(MedalGainedState newState)
        {
            _state = newState;
            _state.Initialise(this);
        }

        public void Show(Colour tint)
        {
            Tint = tint;
            // Calling Show again restarts the fade-in; the first showing update sets _fade to 0.1
            // whatever it was.
            ChangeState(ShowingState);
        }

        /// <summary>
        /// Each control keeps its own state instances, so every one holds a separate timer.
        /// </summary>
        private DormantMedalGainedState DormantState = new DormantMedalGainedState();
        private ShowingMedalGainedState ShowingState = new ShowingMedalGainedState();
        private VisibleMedalGainedState VisibleState = new VisibleMedalGainedState();
        private HidingMedalGainedState HidingState = new HidingMedalGainedState();

        protected abstract class MedalGainedState
        {
            protected int _timer;

            public abstract void Initialise(MedalGainedControl medalGainedControl);

            public abstract void Update(MedalGainedControl medalGainedControl);
        }

        protected class DormantMedalGainedState : MedalGainedState
        {
            public override void Initialise(MedalGainedControl medalGainedControl)
            {
                medalGainedControl._fade = 0.0f;
            }

            public override void Update(MedalGainedControl medalGainedControl)
            {
            }
        }

        protected class ShowingMedalGainedState : MedalGainedState
        {
            private const int _maxTimer = 10;

            public override void Initialise(MedalGainedControl medalGainedControl)
            {
                _timer = _maxTimer;
            }

            public override void Update(MedalGainedControl medalGainedControl)
            {
                _timer--;
                // With a maximum of 10, _fade goes 0.1, 0.2, and so on up to 1.0 when the timer
                // reaches 0 and the medal becomes visible.
                medalGainedControl._fade = MathHelper.Lerp(1.0f, 0.0f, (float)_timer / _maxTimer);
                if (_timer == 0)
                    medalGainedControl.ChangeState(medalGainedControl.VisibleState);
            }
        }

        protected class VisibleMedalGainedState : MedalGainedState
        {
            private const int _maxTimer = 60;

            public override void Initialise(MedalGainedControl medalGainedControl)
            {
                medalGainedControl._fade = 1.0f;
                // The medal stays at full fade for 60 updates before hiding begins.
                _timer = _maxTimer;
            }

            public override void Update(MedalGainedControl medalGainedControl)
            {
                _timer--;
                if (_timer == 0)
                    medalGainedControl.ChangeState(medalGainedControl.HidingState);
            }
        }

        protected class HidingMedalGainedState : MedalGainedState
        {
            private const int _maxTimer = 60;

            public override void Initialise(MedalGainedControl medalGainedControl)
            {
                _timer = _maxTimer;
            }

            public override void Update(MedalGainedControl medalGainedControl)
            {
                _timer--;
                // Fade falls from 59/60 toward 0 over 60 updates; at 0 the control returns to
                // dormant, which also sets _fade to 0.
                medalGainedControl._fade = MathHelper.Lerp(0.0f, 1.0f, (float)_timer / _maxTimer);
                if (_timer == 0)
                    medalGainedControl.ChangeState(medalGainedControl.DormantState);
            }
        }
    }
}
