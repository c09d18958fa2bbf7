using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// The game: creates and joins every manager, loads the content and the saved settings, and
    /// runs the current game state, the scene and the menus each frame.
    /// </summary>
    public class SumoGame : BaseGame
    {
        private GameState _currentState;
        private readonly GameState _menuGameState = new MenuGameState();

        public static SumoGame Instance { get; private set; }

        public string[] BuiltInPlayerNames { get; } = { "player1", "player2", "player3", "player4" };

        public GraphicsDeviceManager Graphics { get; private set; }
        public StorageManager StorageManager { get; private set; }
        public EnvironmentSettings EnvironmentSettings { get; private set; }
        public TextureManager TextureManager { get; private set; }
        public EffectManager EffectManager { get; private set; }
        public FontManager FontManager { get; private set; }
        public SoundManager SoundManager { get; private set; }
        public DataManager DataManager { get; private set; }
        public ParticleSystemTemplateManager ParticleSystemTemplateManager { get; private set; }
        public WorldSpriteBatch WorldSpriteBatch { get; private set; }
        public QuadBatch QuadBatch { get; private set; }
        public ActorFactory ActorFactory { get; private set; }
        public Scene Scene { get; private set; }
        public CameraManager CameraManager { get; private set; }
        public Hud Hud { get; private set; }
        public MenuManager MenuManager { get; private set; }
        public MissionManager MissionManager { get; private set; }
        public PlayerProfileManager PlayerProfileManager { get; private set; }
        public BotProfileManager BotProfileManager { get; private set; }
        public TeamManager TeamManager { get; private set; }
        public DemoRecorder DemoRecorder { get; private set; }
        public VibrationManager VibrationManager { get; private set; }
        public WebManager WebManager { get; private set; }
        public GameState PlayGameState { get; private set; }
        public GameState CurrentState { get { return _currentState; } }

        public string PrimaryGamertag { get; set; }
        public PlayerProfile PrimaryPlayerProfile { get; set; }
        public PlayerStyle PlayerStyle { get; set; }
        public int PlayerCount { get; set; }

        /// <summary>
        /// The options of the match being set up or played: the saved ones, or in single player the
        /// mission's.
        /// </summary>
        public GameOptions CurrentGameOptions
        {
            get
            {
                // A single player mission is played by the mission's own options.
                if (PlayerStyle == PlayerStyle.SinglePlayer && MissionManager.CurrentMission != null)
                    return MissionManager.CurrentMission.GameOptions;
                return EnvironmentSettings.GameOptions;
            }
        }

        /// <summary>
        /// A perspective camera with its near plane at 1, as MousePointer expects.
        /// </summary>
        public Matrix ProjectionMatrix
        {
            get { return Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, GraphicsDevice.Viewport.AspectRatio, 1.0f, 1000.0f); }
        }

        public Matrix ViewMatrix
        {
            get { return CameraManager.ViewMatrix; }
        }

        public SumoGame()
        {
            Instance = this;
            Graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "";
            Window.Title = "Sumo";
            StorageManager = new StorageManager(this);
            EnvironmentSettings = StorageManager.LoadSettings();
            Graphics.PreferredBackBufferWidth = EnvironmentSettings.Width;
            Graphics.PreferredBackBufferHeight = EnvironmentSettings.Height;
            Graphics.IsFullScreen = EnvironmentSettings.FullScreen;
        }

        protected override void Initialize()
        {
            TextureManager = new TextureManager(this);
            EffectManager = new EffectManager(this);
            FontManager = new FontManager(this);
            SoundManager = new SoundManager();
            DataManager = new DataManager(this);
            ParticleSystemTemplateManager = new ParticleSystemTemplateManager(this);
            WorldSpriteBatch = new WorldSpriteBatch(this);
            QuadBatch = new QuadBatch(this);
            ActorFactory = new ActorFactory(this);
            Scene = new Scene(this);
            CameraManager = new CameraManager(this);
            Hud = new Hud(this);
            TeamManager = new TeamManager(this);
            DemoRecorder = new DemoRecorder(this);
            VibrationManager = new VibrationManager(this);
            MissionManager = new MissionManager(this);
            PlayerProfileManager = new PlayerProfileManager(this);
            BotProfileManager = new BotProfileManager(this);
            MenuManager = new MenuManager(this);
            WebManager = new WebManager(this);
            PlayGameState = new PlayGameState();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            TextureManager.LoadContent();
            EffectManager.LoadContent();
            FontManager.LoadContent();
            SoundManager.LoadContent(Content);
            DataManager.LoadContent();
            ParticleSystemTemplateManager.LoadContent();
            MissionManager.LoadContent();
            PlayerProfileManager.LoadContent();
            BotProfileManager.LoadContent();
            Hud.LoadContent();
            MenuManager.LoadContent();
            SoundManager.MusicVolume = EnvironmentSettings.MusicVolume;
            SoundManager.SfxVolume = EnvironmentSettings.SfxVolume;
            SoundManager.PlayMusic("PoweredDarkMusic");
            ChangeState(_menuGameState);
            MenuManager.AddMenu(MenuManager.GetMenu(MenuType.Intro));
        }

        protected override void Update(GameTime gameTime)
        {
            InputHelper.Update();
            MenuManager.Update();
            _currentState.Update();
            if (!_currentState.IsPaused)
                Scene.Update(gameTime);
            CameraManager.Update();
            Hud.Update();
            VibrationManager.Update();
            WebManager.Update();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            Scene.Draw();
            Hud.Draw();
            MenuManager.Draw();
            Scanlines.Draw(this);
            base.Draw(gameTime);
        }

        public void ChangeState(GameState state)
        {
            _currentState = state;
            _currentState.OnEnter();
        }

        public void PlaySound(string name)
        {
            SoundManager.PlaySound(name);
        }

        public Player GetPlayer(int playerId)
        {
            return TeamManager.GetPlayer(playerId);
        }

        /// <summary>
        /// Starts the match that the current game options describe.
        /// </summary>
        public void BeginGame()
        {
            TeamManager.BeginMatch(PlayerCount);
            Scene.BeginMatch();
            // A mouse player aims with a crosshair of its own.
            foreach (Player player in TeamManager.Players)
            {
                if (!player.IsBot && player.ControlType == ControlType.Mouse)
                {
                    player.Crosshair = (Crosshair)ActorFactory.Create(ActorClass.Crosshair);
                    player.Crosshair.PlayerId = player.PlayerId;
                    Scene.AddActor(player.Crosshair);
                }
            }
            Hud.Show();
            ChangeState(new LevelBeginState());
        }

        /// <summary>
        /// Ends the match and shows its results.
        /// </summary>
        public void QuitGame()
        {
            TeamManager.UpdateRankings();
            Scene.EndMatch();
            Hud.Hide();
            DemoRecorder.Stop();
            ChangeState(_menuGameState);
            ResultsMenu results = (ResultsMenu)MenuManager.GetMenu(MenuType.Results);
            // After a single-player mission, the mission's kills and medals are kept here and
            // shown on the results menu (results.AddResultControl).
            if (PlayerStyle == PlayerStyle.SinglePlayer)
                MissionManager.MissionPlayed(results);
            MenuManager.AddMenu(results);
        }

        /// <summary>
        /// Stops a demo that is playing behind the title screen.
        /// </summary>
        public void DemoFinished()
        {
            DemoRecorder.Stop();
        }

        /// <summary>
        /// Applies the resolution and full screen settings. VideoMenu calls it after setting and
        /// applying a new mode, so the settings take the mode now in force; the menu manager lays
        /// the screen size over the new viewport on the next update.
        /// </summary>
        public void ResolutionsChanged()
        {
            Graphics.ApplyChanges();
            EnvironmentSettings.Width = Graphics.PreferredBackBufferWidth;
            EnvironmentSettings.Height = Graphics.PreferredBackBufferHeight;
            EnvironmentSettings.FullScreen = Graphics.IsFullScreen;
        }

        /// <summary>
        /// Opens the feature-locked screen over the current menu with a message about what the
        /// trial does not allow.
        /// </summary>
        public void ShowFeatureLockedMenu(string message)
        {
            MenuManager.AddMenu(new FeatureLockedMenu(this, message));
        }
    }
}
