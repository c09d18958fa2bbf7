using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Tells that a feature is not in the trial, and shows for each of the four pads whether it
    /// can unlock the full version (pad connected, player signed in and allowed to purchase).
    /// </summary>
    public class FeatureLockedMenu : Menu
    {
        private UnlockFullVersionControl[] _unlockControls = new UnlockFullVersionControl[4];

        public FeatureLockedMenu(SumoGame game, string message)
            : base(game, "feature locked")
        {
            LabelControl messageLabel = new LabelControl(_game);
            messageLabel.Position = new Vector2(0.0f, 4.5f);
            messageLabel.Text = message;
            messageLabel.Font = _bitmapFont;
            messageLabel.FontSize = Menu.SmallFontSize;
            messageLabel.Tint = Menu.CaptionColour;
            messageLabel.TextAlign = TextAlign.Centre;
            AddControl(messageLabel, -1);

            for (int i = 0; i < _unlockControls.Length; i++)
            {
                UnlockFullVersionControl control = new UnlockFullVersionControl(_game);
                control.PlayerIndex = (PlayerIndex)i;
                control.Position = new Vector2(-9.0f, 2.5f - i * 1.8f);
                control.Font = _bitmapFont;
                control.FontSize = Menu.SmallFontSize;
                control.Tint = Menu.LabelColour;
                control.NameTint = Menu.CaptionColour;
                // Nobody is signed in until the sign-in service says so: each pad starts signed
                // out under its local name, and the control itself notices a missing pad.
                control.SignedOut();
                _unlockControls[i] = control;
                AddControl(control, -1);
            }

            TextButtonControl backButton = new TextButtonControl(_game);
            backButton.Position = new Vector2(0.0f, -6.0f);
            backButton.Text = "back";
            backButton.Click += BackButtonClick;
            backButton.Font = _bitmapFont;
            backButton.FontSize = Menu.FontSize;
            backButton.Tint = Menu.StandardColour;
            backButton.TextAlign = TextAlign.Centre;
            backButton.HelpText = "return to the previous menu";
            AddControl(backButton, 1);
        }

        /// <summary>
        /// The pads' controls, in pad order.
        /// </summary>
        public UnlockFullVersionControl[] UnlockControls
        {
            get { return _unlockControls; }
        }

        protected override bool OnBack()
        {
            Close();
            return true;
        }

        private void BackButtonClick(object sender, EventArgs e)
        {
            OnBack();
        }
    }
}
