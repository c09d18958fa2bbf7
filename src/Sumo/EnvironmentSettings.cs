using System;

namespace Sumo
{
    /// <summary>
    /// The player's settings, kept by StorageManager as XML between runs. A new one holds the
    /// defaults of a first start: a 1280 by 720 window, every effect on, bouncing menus, and new
    /// game options.
    /// </summary>
    public class EnvironmentSettings
    {
        public EnvironmentSettings()
        {
            Width = 1280;
            Height = 720;
            FullScreen = false;
            ScreenSize = 1.0f;
            MusicVolume = 0.7f;
            SfxVolume = 0.8f;
            AnimatedMenus = AnimateMenus.Bounce;
            Vibration = true;
            PlayerInfo = PlayerInfo.HealthAmmo;
            PlayerLabelInfo = PlayerLabelInfo.PositionName;
            DynamicCamera = true;
            TrailEffects = true;
            ShockwaveType = ShockwaveType.On;
            PlayerColoursValue = 1.0f;
            ScreenFlash = 1.0f;
            ScreenShake = 1.0f;
            GridEffect = GridEffect.Dynamic;
            Particles = 1.0f;
            Bloom = 1;
            ShowScanlines = true;
            Player1Difficulty = Difficulty.Easy;
            OnlineTimeout = 10000;
            GameOptions = new GameOptions();
        }

        public AnimateMenus AnimatedMenus { get; set; }

        /// <summary>
        /// The bloom list's index: 0 off, 1 on.
        /// </summary>
        public int Bloom { get; set; }

        public bool DynamicCamera { get; set; }

        public bool FullScreen { get; set; }

        public GameOptions GameOptions { get; set; }

        public GridEffect GridEffect { get; set; }

        public int Height { get; set; }

        public float MusicVolume { get; set; }

        /// <summary>
        /// How long a request to the score server may take, in milliseconds.
        /// </summary>
        public int OnlineTimeout { get; set; }

        /// <summary>
        /// 0 to 1: how many particles effects make.
        /// </summary>
        public float Particles { get; set; }

        public Difficulty Player1Difficulty { get; set; }

        /// <summary>
        /// 0 to 1: how much of a player's colour particle effects take.
        /// </summary>
        public float PlayerColoursValue { get; set; }

        public PlayerInfo PlayerInfo { get; set; }

        public PlayerLabelInfo PlayerLabelInfo { get; set; }

        public float ScreenFlash { get; set; }

        public float ScreenShake { get; set; }

        /// <summary>
        /// 0 to 1: how much of the window the picture fills, from three quarters to all of it.
        /// </summary>
        public float ScreenSize { get; set; }

        public float SfxVolume { get; set; }

        public ShockwaveType ShockwaveType { get; set; }

        public bool ShowScanlines { get; set; }

        public bool TrailEffects { get; set; }

        public bool Vibration { get; set; }

        public int Width { get; set; }
    }
}
