using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class EnvironmentSettings
    {
        public AnimateMenus AnimatedMenus { get; set; }

        public int Bloom { get; set; }

        public bool DynamicCamera { get; set; }

        public bool FullScreen { get; set; }

        public GameOptions GameOptions { get; set; }

        public GridEffect GridEffect { get; set; }

        public int Height { get; set; }

        public float MusicVolume { get; set; }

        public int OnlineTimeout { get; set; }

        public float Particles { get; set; }

        public Difficulty Player1Difficulty { get; set; }

        public float PlayerColoursValue { get; set; }

        public PlayerInfo PlayerInfo { get; set; }

        public PlayerLabelInfo PlayerLabelInfo { get; set; }

        public float ScreenFlash { get; set; }

        public float ScreenShake { get; set; }

        public float ScreenSize { get; set; }

        public float SfxVolume { get; set; }

        public ShockwaveType ShockwaveType { get; set; }

        public bool ShowScanlines { get; set; }

        public bool TrailEffects { get; set; }

        public bool Vibration { get; set; }

        public int Width { get; set; }
    }
}
