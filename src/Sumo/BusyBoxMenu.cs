using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Shown by MenuManager.Busy while the game waits, e.g. for the score server, with a pulsing
    /// message; back is refused until MenuManager.Ready closes it.
    /// </summary>
    public class BusyBoxMenu : Menu
    {
        private readonly LabelControl _messageLabel;

        private int _ticks;

        public BusyBoxMenu(SumoGame game, string title)
            : base(game, title)
        {
            _messageLabel = new LabelControl(_game)
            {
                Position = new Vector2(0.0f, 0.0f),
                Font = _bitmapFont,
                FontSize = FontSize,
                Tint = CaptionColour,
                TextAlign = TextAlign.Centre
            };
            AddControl(_messageLabel);
        }

        public override bool AllowsBack
        {
            get { return false; }
        }

        public string Message
        {
            get { return _messageLabel.Text; }
            set { _messageLabel.Text = value; }
        }

        protected override void OnUpdate()
        {
            _ticks++;
            _messageLabel.Tint.A = 0.65f + 0.35f * (float)Math.Cos(_ticks * 0.1f);
        }
    }
}
