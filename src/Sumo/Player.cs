using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// One seat of a match: who plays it (a profile with its controls, or a bot profile), its
    /// ship and team, and its kills, deaths and score. Each frame Update turns the controls, or
    /// the bot's judgement, into the ship's intent.
    /// </summary>
    public class Player
    {
        public int PlayerId;

        /// <summary>
        /// This frame's intent, filled by Update from the player's controls or its bot profile and
        /// read by its ship: Thrust is the wanted movement (length at most 1), Aim the direction to
        /// face (zero keeps the current one), Fire and Punch the buttons held.
        /// </summary>
        public Vector2 Thrust;

        public Vector2 Aim;

        public bool Fire;

        public bool Punch;

        /// <summary>
        /// A human player's controls this frame (all zero for a bot).
        /// </summary>
        public GameInput Input;

        private SumoGame _game;
        private BotProfile _botProfile;
        private BotController _bot;

        public Player( SumoGame game, int playerId )
        {
            _game = game;
            PlayerId = playerId;
        }

        /// <summary>
        /// Reads this frame's controls (or asks the bot) and sets the intent.
        /// </summary>
        public void Update()
        {
            Input = new GameInput();
            if( _bot != null )
            {
                _bot.Update();
                return;
            }

            ReadInput();
            Thrust = new Vector2( Input.Right - Input.Left, Input.Up - Input.Down ) + Input.Move;
            if( Thrust.LengthSquared() > 1.0f )
                Thrust.Normalize();

            Aim = Vector2.Zero;
            if( ControlType == ControlType.Mouse && Crosshair != null && Ship != null )
                Aim = Crosshair.Position - Ship.Position;
            else if( Input.LookAt.LengthSquared() > 0.0625f )
                Aim = Input.LookAt;
            else if( Thrust != Vector2.Zero )
                Aim = Thrust;

            Fire = Input.Fire;
            Punch = Input.Punch;
        }

        /// <summary>
        /// Keyboard: arrows or WASD move; space, Z or Ctrl fire; X or Shift punch; Escape pauses.
        /// Pad: left stick moves, right stick aims; right trigger, A or right shoulder fire; left
        /// trigger, X or left shoulder punch; Start pauses. Mouse: the crosshair aims, the left
        /// button fires and the right one punches, with the keyboard to move.
        /// </summary>
        private void ReadInput()
        {
            GamePadState pad = GamePad.GetState( PlayerIndex );
            if( pad.IsConnected )
            {
                Input.Move = pad.ThumbSticks.Left;
                Input.LookAt = pad.ThumbSticks.Right;
                Input.Fire = pad.Triggers.Right > 0.5f || pad.IsButtonDown( Buttons.A ) || pad.IsButtonDown( Buttons.RightShoulder );
                Input.Punch = pad.Triggers.Left > 0.5f || pad.IsButtonDown( Buttons.X ) || pad.IsButtonDown( Buttons.LeftShoulder );
                Input.Pause = pad.IsButtonDown( Buttons.Start );
            }

            if( _game.TeamManager.KeyboardPlayer == this )
            {
                KeyboardState keys = Keyboard.GetState();
                Input.Up = keys.IsKeyDown( Keys.Up ) || keys.IsKeyDown( Keys.W ) ? 1.0f : 0.0f;
                Input.Down = keys.IsKeyDown( Keys.Down ) || keys.IsKeyDown( Keys.S ) ? 1.0f : 0.0f;
                Input.Left = keys.IsKeyDown( Keys.Left ) || keys.IsKeyDown( Keys.A ) ? 1.0f : 0.0f;
                Input.Right = keys.IsKeyDown( Keys.Right ) || keys.IsKeyDown( Keys.D ) ? 1.0f : 0.0f;
                Input.Fire |= keys.IsKeyDown( Keys.Space ) || keys.IsKeyDown( Keys.Z ) || keys.IsKeyDown( Keys.LeftControl ) || keys.IsKeyDown( Keys.RightControl );
                Input.Punch |= keys.IsKeyDown( Keys.X ) || keys.IsKeyDown( Keys.LeftShift ) || keys.IsKeyDown( Keys.RightShift );
                Input.Pause |= keys.IsKeyDown( Keys.Escape );

                if( ControlType == ControlType.Mouse )
                {
                    MouseState mouse = Mouse.GetState();
                    Input.Fire |= mouse.LeftButton == ButtonState.Pressed;
                    Input.Punch |= mouse.RightButton == ButtonState.Pressed;
                    if( Crosshair != null )
                    {
                        Vector2 target = MouseWorldPosition( mouse );
                        Input.TargetMovement = target - Crosshair.Position;
                        Crosshair.Position = target;
                    }
                }
            }
        }

        /// <summary>
        /// Where the mouse points on the arena's plane (z = 0) through the game's camera.
        /// </summary>
        private Vector2 MouseWorldPosition( MouseState mouse )
        {
            Viewport viewport = _game.GraphicsDevice.Viewport;
            Vector3 near = viewport.Unproject( new Vector3( mouse.X, mouse.Y, 0.0f ), _game.ProjectionMatrix, _game.ViewMatrix, Matrix.Identity );
            Vector3 far = viewport.Unproject( new Vector3( mouse.X, mouse.Y, 1.0f ), _game.ProjectionMatrix, _game.ViewMatrix, Matrix.Identity );
            float t = near.Z / (near.Z - far.Z);
            Vector3 point = near + (far - near) * t;
            return new Vector2( point.X, point.Y );
        }

        /// <summary>
        /// The bot profile that steers this player; null for a human.
        /// </summary>
        public BotProfile BotProfile
        {
            get { return _botProfile; }
            set
            {
                _botProfile = value;
                _bot = value != null ? new BotController( _game, this ) : null;
            }
        }

        /// <summary>
        /// The bot's steering, or null for a human.
        /// </summary>
        public BotController Bot
        {
            get { return _bot; }
        }

        public bool IsBot
        {
            get { return _botProfile != null; }
        }

        public ControlType ControlType { get; set; }

        public PlayerIndex PlayerIndex { get; set; }

        public PlayerProfile Profile { get; set; }

        /// <summary>
        /// The name shown for this player: its profile's, or its bot's, or its seat's.
        /// </summary>
        public string ProfileDisplayName
        {
            get
            {
                if( Profile != null && !String.IsNullOrEmpty( Profile.Name ) )
                    return Profile.Name;
                if( _botProfile != null )
                    return _botProfile.Name;
                return "player" + (PlayerId + 1);
            }
        }

        public Ship Ship { get; set; }

        /// <summary>
        /// A mouse player's crosshair, which its ship aims at.
        /// </summary>
        public Crosshair Crosshair { get; set; }

        public Team Team { get; set; }

        public int Kills { get; private set; }

        public int Deaths { get; private set; }

        public int Score { get; private set; }

        /// <summary>
        /// Clears the results and the intent for a new match.
        /// </summary>
        public void BeginMatch()
        {
            Kills = 0;
            Deaths = 0;
            Score = 0;
            Thrust = Vector2.Zero;
            Aim = Vector2.Zero;
            Fire = false;
            Punch = false;
            Input = new GameInput();
            Ship = null;
            Crosshair = null;
            if( _botProfile != null )
                _bot = new BotController( _game, this );
        }

        /// <summary>
        /// Whether a hit on the victim counts against this player: the victim is itself or a team
        /// mate (possible only when the rules allow team kills).
        /// </summary>
        private bool IsOwnGoal( Player victim )
        {
            return victim == this || (victim != null && Team != null && victim.Team == Team);
        }

        /// <summary>
        /// Credits kills of the victim, who gains as many deaths. Killing a team mate (or itself)
        /// takes the kills away instead.
        /// </summary>
        public void AddKills( int kills, int victimPlayerId )
        {
            Player victim = _game.GetPlayer( victimPlayerId );
            Kills += IsOwnGoal( victim ) ? -kills : kills;
            if( victim != null )
                victim.Deaths += kills;
            _game.TeamManager.UpdateRankings();
        }

        /// <summary>
        /// Adds the score for hitting the victim and returns what was awarded: the score, or its
        /// negative for hitting a team mate.
        /// </summary>
        public int AddScore( int score, int victimPlayerId )
        {
            int awarded = IsOwnGoal( _game.GetPlayer( victimPlayerId ) ) ? -score : score;
            Score += awarded;
            _game.TeamManager.UpdateRankings();
            return awarded;
        }
    }
}
