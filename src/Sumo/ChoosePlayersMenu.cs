using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ChoosePlayersMenu : Menu
    {
        public ChoosePlayersMenu(SumoGame game, string title)
            : base(game, title)
        {
        }

        public static ControlType Player1ControlType;

        public static ControlType Player2ControlType;

        public static ControlType Player3ControlType;

        public static ControlType Player4ControlType;
    }
}
