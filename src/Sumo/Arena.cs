/*
 * Keeps a rectangular play area whose size, clock, wall planes and powerup grid are reset by
 * Initialise from the current game rules. After that, each Update advances the match clock and,
 * when enabled, powerup spawning, both keyed off one shared tick counter, and then animates the
 * background tile grid. ConstrainActor keeps actors inside the walls by clamping, bouncing,
 * exploding or a swept test, chosen by actor type and rules. AddForce dips the tiles, and Draw
 * renders the border line strip and, for the Static, Glow and Dynamic grid settings, the tiles.
 * Update and Draw do nothing until Initialise has run.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    public class Arena
    {
        /// <summary>
        /// One background tile. Depth is its z offset: AddForce pushes it below zero and it eases
        /// back to zero. Colour fades toward TargetColour by ColourDelta / MaxTick per update,
        /// while Tick counts up to MaxTick.
        /// </summary>
        private struct ArenaTile
        {
            /// <summary>
            /// Length of a colour fade in updates; 60 steps of ColourDelta / 60 move Colour the
            /// whole way to TargetColour.
            /// </summary>
            public const int MaxTick = 60;

            public float Depth;
            public float PreviousDepth;
            public Colour Colour;
            public Colour PreviousColour;
            public int Tick;
            public Colour ColourDelta;
            public Colour TargetColour;
        }

        /// <summary>
        /// The grid is 8 tiles across and 6 down, 48 in all, laid over the whole arena; TileSpacer
        /// is the gap between neighbours and also the base of the depth recovery rate.
        /// </summary>
        private const int NumTilesX = 8;
        private const int NumTilesY = 6;
        private const float TileSpacer = 0.1f;

        private SumoGame _game;
        private List<Vector2> _spawnPoints = new List<Vector2>(4);
        private float _top;
        private float _bottom;
        private float _left;
        private float _right;
        /// <summary>
        /// The four walls as planes, rebuilt by each Initialise and read by the swept bullet test.
        /// </summary>
        private List<Plane> _planes = new List<Plane>(4);
        /// <summary>
        /// Match clock, counted down by UpdateArena; it starts at MatchTime minutes and 0 seconds.
        /// </summary>
        private int _minutesRemaining;
        private int _secondsRemaining;
        /// <summary>
        /// Updates since Initialise; every 60th counts as one second of the clock, and the powerup
        /// schedule is keyed off it too.
        /// </summary>
        private int _ticks;

        private Effect _effect;
        private short[] _indices;
        private VertexPositionColor[] _points;
        private VertexDeclaration _vertexDeclaration;
        private VertexBuffer _vertexBuffer;

        /// <summary>
        /// Fixed spawn points and the border index list are set once here; the corner vertices stay
        /// default until Initialise fills them from the arena size.
        /// </summary>
        public Arena( SumoGame game )
        {
            _game = game;
            _vertexDeclaration = VertexPositionColor.VertexDeclaration;
            // Spawn points at (±10, ±5) do not scale with arena size; even the smallest arena,
            // with _left -13 and _top 8.5, still holds them.
            _spawnPoints.Add( new Vector2( -10, 5 ) );
            _spawnPoints.Add( new Vector2( 10, 5 ) );
            _spawnPoints.Add( new Vector2( -10, -5 ) );
            _spawnPoints.Add( new Vector2( 10, -5 ) );

            int numPoints = 4;
            _points = new VertexPositionColor[numPoints];
            _indices = new short[numPoints + 1];
            // Indices become 0, 1, 2, 3, 0; repeating the first index closes the rectangle when it
            // is drawn as a line strip of four segments.
            for( int i = 0; i < numPoints; i++ )
            {
                _indices[i] = (short)i;
            }
            _indices[numPoints] = _indices[0];

            _vertexBuffer = new VertexBuffer( _game.Graphics.GraphicsDevice, _vertexDeclaration, _points.Length, BufferUsage.WriteOnly );
            _vertexBuffer.SetData( _points );
        }

        /// <summary>
        /// The right and top walls; the left and bottom lie opposite.
        /// </summary>
        public Vector2 HalfExtents
        {
            get { return new Vector2( _right, _top ); }
        }

        public bool TimeExpired
        {
            // True only while both counters read zero; a MatchTime of 0 makes it true straight
            // after Initialise.
            get { return ((_minutesRemaining == 0) && (_secondsRemaining == 0)); }
        }

        public bool IsActive
        {
            get { return _active; }
        }

        public void LoadContent()
        {
        }

        private float _tileWidth;
        private float _tileHeight;

        private bool _tilesCreated = false;
        private Colour _arenaTilesBaseColour;
        private Colour _arenaTilesSpreadColour;
        private Colour _arenaTilesSpreadColourNoBloom;
        private ArenaTile[,] _arenaTiles = new ArenaTile[NumTilesX, NumTilesY];

        /// <summary>
        /// Gives each tile a random start shade, a first target shade and a random start Tick, so
        /// the tiles' fades run out of step with each other.
        /// </summary>
        private void CreateArenaTiles()
        {
            _arenaTilesBaseColour = new Colour( 0.15f, 0.15f, 0.15f, 1.0f );
            _arenaTilesSpreadColour = new Colour( 0.05f, 0.05f, 0.05f, 0.0f );
            _arenaTilesSpreadColourNoBloom = new Colour( 0.1f, 0.1f, 0.1f, 0.0f );

            // With base B 0.1 and spread B 0.05, a shade is drawn between 0.05 and 0.15; the
            // no-bloom spread of 0.1 widens that to 0.0 to 0.2.
            _arenaTilesBaseColour = new Colour( 0.000f, 0.000f, 0.1f, 1.0f );
            _arenaTilesSpreadColour = new Colour( 0.000f, 0.000f, 0.05f, 0.0f );
            _arenaTilesSpreadColourNoBloom = new Colour( 0.000f, 0.000f, 0.1f, 0.0f );

            for( int w = 0; w < NumTilesX; w++ )
            {
                for( int h = 0; h < NumTilesY; h++ )
                {
                    _arenaTiles[w, h].Depth = 0.0f;

                    // The start shade is taken from the B channel of base and spread, as the
                    // blend in Update takes it. R, G and B all get the same value.
                    float value = RandomHelper.GetFloat( _arenaTilesBaseColour.B - _arenaTilesSpreadColour.B, _arenaTilesBaseColour.B + _arenaTilesSpreadColour.B );
                    _arenaTiles[w, h].Colour.R = value;
                    _arenaTiles[w, h].Colour.G = value;
                    _arenaTiles[w, h].Colour.B = value;
                    _arenaTiles[w, h].Colour.A = _arenaTilesBaseColour.A;

                    _arenaTiles[w, h].PreviousDepth = _arenaTiles[w, h].Depth;
                    _arenaTiles[w, h].PreviousColour = _arenaTiles[w, h].Colour;

                    // The start shade always uses the bloom spread, but the target follows the
                    // current Bloom setting, as later targets in UpdateArenaTiles do.
                    if( _game.EnvironmentSettings.Bloom > 0 )
                    {
                        value = RandomHelper.GetFloat( _arenaTilesBaseColour.B - _arenaTilesSpreadColour.B, _arenaTilesBaseColour.B + _arenaTilesSpreadColour.B );
                    }
                    else
                    {
                        value = RandomHelper.GetFloat( _arenaTilesBaseColour.B - _arenaTilesSpreadColourNoBloom.B, _arenaTilesBaseColour.B + _arenaTilesSpreadColourNoBloom.B );
                    }

                    _arenaTiles[w, h].TargetColour.R = value;
                    _arenaTiles[w, h].TargetColour.G = value;
                    _arenaTiles[w, h].TargetColour.B = value;
                    _arenaTiles[w, h].TargetColour.A = _arenaTilesBaseColour.A;

                    // A tile whose start Tick is near MaxTick snaps to its first target after only
                    // a few steps.
                    _arenaTiles[w, h].Tick = RandomHelper.GetInt( 0, ArenaTile.MaxTick );

                    // Full difference from start to target; UpdateArenaTiles adds one MaxTick-th
                    // of it per update.
                    _arenaTiles[w, h].ColourDelta = _arenaTiles[w, h].TargetColour - _arenaTiles[w, h].Colour;
                }
            }
        }

        /// <summary>
        /// Resets clock, arena bounds, border vertices, wall planes, tile sizes and powerup spots
        /// from the current game rules, then turns the arena on. The order matters: vertices,
        /// planes, tile sizes and powerup spots all read the bounds set first.
        /// </summary>
        public void Initialise()
        {
            _ticks = 0;
            // The HUD gets the fresh M:00 reading at once, before the first tick.
            _minutesRemaining = _game.CurrentGameOptions.GameRules.MatchTime;
            _secondsRemaining = 0;
            _game.Hud.UpdateTimeRemaining( _secondsRemaining, _minutesRemaining );

            float size = _game.CurrentGameOptions.GameRules.ArenaSize;

            // ArenaSize lerps between the smallest and largest arena: 0 gives _top 8.5 and _left
            // -13, 1 gives 10 and -16, and 0.5 gives 9.25 and -14.5. The arena is symmetric about
            // the origin.
            _top = MathHelper.Lerp( 8.5f, 10, size );
            _bottom = -_top;
            _left = MathHelper.Lerp( -13, -16, size );
            _right = -_left;

            Color c;
            // The border is drawn red when leaving the ring explodes a ship and white otherwise.
            if( _game.CurrentGameOptions.GameRules.RingoutBehaviour == RingoutBehaviour.Explode )
                c = Color.Red;
            else
                c = Color.White;

            // Corners go top-left, top-right, bottom-right, bottom-left, so the index strip traces
            // the rectangle.
            _points[0] = new VertexPositionColor( new Vector3( _left, _top, 0.0f ), c );
            _points[1] = new VertexPositionColor( new Vector3( _right, _top, 0.0f ), c );
            _points[2] = new VertexPositionColor( new Vector3( _right, _bottom, 0.0f ), c );
            _points[3] = new VertexPositionColor( new Vector3( _left, _bottom, 0.0f ), c );

            _planes.Clear();
            // An XNA plane holds the points where Normal·p + D = 0, so with the negative _left and
            // _bottom as D these planes are x = _left, y = _top, x = _right and y = _bottom, each
            // normal pointing out of the arena.
            _planes.Add( new Plane( Vector3.Left, _left ) );
            _planes.Add( new Plane( Vector3.Up, _bottom ) );
            _planes.Add( new Plane( Vector3.Right, _left ) );
            _planes.Add( new Plane( Vector3.Down, _bottom ) );

            // For _right 13 and _top 8.5, the width is 26 / 8 - 0.1 = 3.15 and the height is 17 /
            // 6 - 0.1 ≈ 2.73, so tiles plus gaps fill each axis.
            _tileWidth = ((_right * 2) / NumTilesX) - TileSpacer;
            _tileHeight = ((_top * 2) / NumTilesY) - TileSpacer;

            // Tile sizes follow every Initialise, but tile colours and phases are built only on
            // the first and carry over to later matches.
            if( !_tilesCreated )
            {
                CreateArenaTiles();
                _tilesCreated = true;
            }

            InitialisePowerupPositions();

            _active = true;
        }
               
        /// <summary>
        /// Candidate powerup spots, rebuilt by each Initialise; SpawnPowerups picks from them at
        /// random.
        /// </summary>
        private List<Vector2> _powerupPositions = new List<Vector2>();

        /// <summary>
        /// Builds a grid of candidate powerup spots inside the walls, sized from the railgun
        /// powerup's base size. The cell count per axis is the span divided by the pitch (size plus
        /// spacing2), floored. The leftover fraction is spread over the gaps, so the spots run from
        /// one edge of the region to the other.
        /// </summary>
        private void InitialisePowerupPositions()
        {
            _powerupPositions.Clear();

            // find out the size of a powerup;
            ActorData actorData = _game.DataManager.ActorData( ActorClass.RailgunPowerup );
            float powerupWidth = actorData.BaseSize.X;
            float powerupHeight = actorData.BaseSize.Y;
            float powerupHalfWidth = powerupWidth / 2;
            float powerupHalfHeight = powerupHeight / 2;
             
            // calculate what the inset from the border wall is.
            float borderInset = 0.5f * 2;
            float spacing2 = 2.0f;
            float borderSpacing = 0.01f;

            // calculate the region that can actors be placed into
            float regionLeft = _left + borderInset + powerupHalfWidth;
            float regionTop = _top - borderInset - powerupHalfHeight;            
            float regionRight = _right - borderInset - powerupHalfWidth + borderSpacing;
            float regionBottom = _bottom + borderInset + powerupHalfWidth - borderSpacing;

            // calculate the region boundaries
            float width = (_right*2) - borderInset * 2 + spacing2;
            float height = (_top*2) - borderInset * 2 + spacing2;

            // Take a 1 by 1 powerup with _right 13 and _top 8.5. The width is 26 and the pitch 3,
            // giving 8.667 cells, floored to 8, so xSpacing = 3 + 0.667 * 3 / 7 ≈ 3.286. The
            // height of 17 gives 5 rows and a ySpacing of 3.5.
            float xNumSpacers = (width / ((powerupWidth) + spacing2));
            float yNumSpacers = (height / ((powerupHeight) + spacing2));

            int xNumSpacersRounded = (int)Math.Floor( xNumSpacers );
            int yNumSpacersRounded = (int)Math.Floor( yNumSpacers );

            float xSpacing = (((powerupWidth) + spacing2) + (xNumSpacers - xNumSpacersRounded) * ((powerupWidth) + spacing2) / (xNumSpacersRounded - 1));
            float ySpacing = (((powerupHeight) + spacing2) + (yNumSpacers - yNumSpacersRounded) * ((powerupHeight) + spacing2) / (yNumSpacersRounded - 1));

            // In that example x runs from regionLeft -11.5 to below regionRight 11.51, giving 8
            // columns with the last at 11.5. y runs from regionTop 7 to above regionBottom -7.01,
            // giving 5 rows, 40 spots in all. The 0.01 of borderSpacing leaves room for float
            // drift on the last column and row.
            for( float x = regionLeft; x < regionRight; x += xSpacing )
            {
                for( float y = regionTop; y > regionBottom; y -= ySpacing )
                {
                    _powerupPositions.Add( new Vector2( x, y ) );
                }
            }
        }

        /// <summary>
        /// Indices 0 to 3 map to the four points in the order they were added; any other index
        /// throws from the list indexer.
        /// </summary>
        public Vector2 GetSpawnPoint( int playerIndex )
        {
            return _spawnPoints[playerIndex];
        }

        /// <summary>
        /// Does nothing before Initialise or after Deactivate.
        /// </summary>
        public void Update()
        {
            if( !_active )
                return;

            UpdateArena();
            UpdateArenaTiles();
        }

        /// <summary>
        /// Advances the tick counter, runs the clock once every 60 ticks, then checks the powerup
        /// schedule on every tick.
        /// </summary>
        private void UpdateArena()
        {
            _ticks += 1;
            if( _ticks % 60 == 0 )
            {
                // Counting down from M:00, the first second wraps the seconds to 59 and takes a
                // minute, so a 3 minute match reads 2:59 after 60 ticks.
                _secondsRemaining--;
                if( _secondsRemaining < 0 )
                {
                    _secondsRemaining = 59;
                    _minutesRemaining--;
                }
                else if( _secondsRemaining == 0 )
                {
                    // At each whole minute mark, such as 2:00, the HUD always pulses, and unless a
                    // demo is playing back the minutes left are announced; 0:00 has no
                    // announcement.
                    _game.Hud.PulseTime();

                    if( _game.DemoRecorder.State != DemoRecorderState.Playing )
                    {
                        switch( _minutesRemaining )
                        {
                            case 9:
                                _game.PlaySound( "9MinutesRemaining" );
                                break;

                            case 8:
                                _game.PlaySound( "8MinutesRemaining" );
                                break;

                            case 7:
                                _game.PlaySound( "7MinutesRemaining" );
                                break;

                            case 6:
                                _game.PlaySound( "6MinutesRemaining" );
                                break;

                            case 5:
                                _game.PlaySound( "5MinutesRemaining" );
                                break;

                            case 4:
                                _game.PlaySound( "4MinutesRemaining" );
                                break;

                            case 3:
                                _game.PlaySound( "3MinutesRemaining" );
                                break;

                            case 2:
                                _game.PlaySound( "2MinutesRemaining" );
                                break;

                            case 1:
                                _game.PlaySound( "1MinuteRemaining" );
                                break;
                        }
                    }
                }

                // In the last ten seconds, each second from 10 down to 1 plays its number and
                // pulses the HUD; during demo playback neither happens, unlike the minute pulse
                // above.
                if( _minutesRemaining == 0 && _game.DemoRecorder.State != DemoRecorderState.Playing )
                {
                    switch( _secondsRemaining )
                    {
                        case 10:
                            _game.PlaySound( "10" );
                            _game.Hud.PulseTime();
                            break;

                        case 9:
                            _game.PlaySound( "9" );
                            _game.Hud.PulseTime();
                            break;

                        case 8:
                            _game.PlaySound( "8" );
                            _game.Hud.PulseTime();
                            break;

                        case 7:
                            _game.PlaySound( "7" );
                            _game.Hud.PulseTime();
                            break;

                        case 6:
                            _game.PlaySound( "6" );
                            _game.Hud.PulseTime();
                            break;

                        case 5:
                            _game.PlaySound( "5" );
                            _game.Hud.PulseTime();
                            break;

                        case 4:
                            _game.PlaySound( "4" );
                            _game.Hud.PulseTime();
                            break;

                        case 3:
                            _game.PlaySound( "3" );
                            _game.Hud.PulseTime();
                            break;

                        case 2:
                            _game.PlaySound( "2" );
                            _game.Hud.PulseTime();
                            break;

                        case 1:
                            _game.PlaySound( "1" );
                            _game.Hud.PulseTime();
                            break;
                    }
                }


                // The HUD is refreshed once per clock second, after any wrap.
                _game.Hud.UpdateTimeRemaining( _secondsRemaining, _minutesRemaining );
            }

            // SpawnPowerups is entered on every tick while the rule is above zero; the method
            // itself decides which ticks spawn.
            if( _game.CurrentGameOptions.GameRules.SpawnPowerups > 0 )
            {
                SpawnPowerups();
            }
        }

        /// <summary>
        /// Runs on every update for every tile: depth eases back toward zero whatever the grid
        /// setting, while colour fades only for Dynamic and Glow.
        /// </summary>
        private void UpdateArenaTiles()
        {
            for( int w = 0; w < NumTilesX; w++ )
            {
                for( int h = 0; h < NumTilesY; h++ )
                {
                    // Depth rises by 0.1375 per update and is capped at zero, so a dip to -5 from
                    // AddForce takes about 37 updates to recover.
                    _arenaTiles[w, h].Depth += TileSpacer * 1.375f;
                    if( _arenaTiles[w, h].Depth > 0 )
                        _arenaTiles[w, h].Depth = 0;
                    _arenaTiles[w, h].PreviousDepth = _arenaTiles[w, h].Depth;

                    if( (_game.EnvironmentSettings.GridEffect == GridEffect.Dynamic) || (_game.EnvironmentSettings.GridEffect == GridEffect.Glow) )
                    {
                        _arenaTiles[w, h].Tick += 1;
                        // Past MaxTick the tile snaps to its target and rolls a new one. Starting
                        // from Tick 0, ticks 1 to 60 each add a sixtieth of the delta, so the
                        // colour has already reached the target just before the snap.
                        if( _arenaTiles[w, h].Tick > ArenaTile.MaxTick )
                        {
                            _arenaTiles[w, h].Colour = _arenaTiles[w, h].TargetColour;

                            float value;

                            // The new target range follows Bloom as it is at this moment, so
                            // changing Bloom mid-match affects each tile's next fade.
                            if( _game.EnvironmentSettings.Bloom > 0 )
                            {
                                value = RandomHelper.GetFloat( _arenaTilesBaseColour.B - _arenaTilesSpreadColour.B, _arenaTilesBaseColour.B + _arenaTilesSpreadColour.B );
                            }
                            else
                            {
                                value = RandomHelper.GetFloat( _arenaTilesBaseColour.B - _arenaTilesSpreadColourNoBloom.B, _arenaTilesBaseColour.B + _arenaTilesSpreadColourNoBloom.B );
                            }

                            _arenaTiles[w, h].TargetColour.R = value;
                            _arenaTiles[w, h].TargetColour.G = value;
                            _arenaTiles[w, h].TargetColour.B = value;
                            _arenaTiles[w, h].TargetColour.A = _arenaTilesBaseColour.A;

                            _arenaTiles[w, h].Tick = 0;
                            _arenaTiles[w, h].ColourDelta = _arenaTiles[w, h].TargetColour - _arenaTiles[w, h].Colour;
                        }
                        else
                        {
                            _arenaTiles[w, h].Colour = _arenaTiles[w, h].Colour + (_arenaTiles[w, h].ColourDelta / ArenaTile.MaxTick);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Spawns on the first tick after Initialise, then every PowerupFrequency seconds' worth of
        /// ticks while fewer than MaxPowerups exist. Each round makes at most 8 rolls and stops
        /// early once Scene.PowerupCount reaches MaxPowerups.
        /// </summary>
        private void SpawnPowerups()
        {
            int maxPowerups = _game.CurrentGameOptions.GameRules.MaxPowerups;
            int maxAttempts = 8;
            // A frequency of 3 gives a rate of 180, so rounds fall on ticks 180, 360 and so on.
            // The rate must be above zero, as _ticks % rate divides by it on every tick but the
            // first.
            int rate = _game.CurrentGameOptions.GameRules.PowerupFrequency * 60;
            if( _ticks == 1 || ((_ticks % rate == 0) && (_game.Scene.PowerupCount < maxPowerups)) )
            {
                int i = 0;
                while( i < maxAttempts && _game.Scene.PowerupCount < maxPowerups )
                {
                    i += 1;
                    Actor actor = null;
                    // Each roll selects one of the ten powerup kinds listed below.
                    switch( RandomHelper.GetInt( 0, 9 ) )
                    {
                        case 0:
                            actor = _game.ActorFactory.Create( ActorClass.MachineGunPowerup );
                            break;

                        case 1:
                            actor = _game.ActorFactory.Create( ActorClass.ShotgunPowerup );
                            break;

                        case 2:
                            actor = _game.ActorFactory.Create( ActorClass.LaserPowerup );
                            break;

                        case 3:
                            actor = _game.ActorFactory.Create( ActorClass.RailgunPowerup );
                            break;

                        case 4:
                            actor = _game.ActorFactory.Create( ActorClass.HomingPowerup );
                            break;

                        case 5:
                            actor = _game.ActorFactory.Create( ActorClass.FlameThrowerPowerup );
                            break;

                        case 6:
                            actor = _game.ActorFactory.Create( ActorClass.BombPowerup );
                            break;

                        case 7:
                            actor = _game.ActorFactory.Create( ActorClass.HealthPowerup );
                            break;

                        case 8:
                            actor = _game.ActorFactory.Create( ActorClass.ImmunePowerup );
                            break;

                        case 9:
                            actor = _game.ActorFactory.Create( ActorClass.LightningPowerup );
                            break;
                    }

                    if( actor != null )
                    {
                        // A random grid spot is taken and re-rolled until
                        // Scene.PowerupExistsAtLocation reports it free; the loop ends only on a
                        // free spot, so the grid must hold more spots than there can be powerups
                        // on it.
                        actor.Position = _powerupPositions[RandomHelper.GetInt( 0, _powerupPositions.Count - 1 )];
                        while( _game.Scene.PowerupExistsAtLocation( actor.Position ) )
                        {
                            actor.Position = _powerupPositions[RandomHelper.GetInt( 0, _powerupPositions.Count - 1 )];
                        }
                        _game.Scene.AddActor( actor );
                    }
                }
            }
        }

        /// <summary>
        /// Ships bounce when the rules say Bounce or while immune, and otherwise explode.
        /// Crosshairs are clamped and bullets get the swept test. Boxing gloves, and any type not
        /// listed, are left alone.
        /// </summary>
        public void ConstrainActor( Actor actor )
        {
            switch( actor.ActorType )
            {
                case ActorType.Ship:
                    Ship ship = (Ship)actor;
                    if( ((_game.CurrentGameOptions.GameRules.RingoutBehaviour == RingoutBehaviour.Bounce) || (ship.ImmuneTicks > 0)) )
                    {
                        ConstrainActorWithBounce( actor );
                    }
                    else
                    {
                        ConstrainAndExplodeActor( actor );
                    }
                    break;

                case ActorType.Crosshair:
                    ConstrainActorWithClamp( actor );
                    break;

                case ActorType.Bullet:
                    ConstrainAndDeactivateFastMovingActor( actor );
                    break;

                case ActorType.BoxingGlove:
                    break;
            }
        }

        /// <summary>
        /// Each axis is checked on its own, so an actor past a corner is pulled back on both. With
        /// radius 0.5 and _left -13, an X of -13.2 becomes -12.5, where the circle's edge touches
        /// the wall.
        /// </summary>
        public void ConstrainActorWithClamp( Actor actor )
        {
            float radius = actor.PhysicsData.CollisionRadius;

            if( ((actor.Position.X - radius) < _left) )
            {
                actor.Position.X = _left + radius;
            }
            else if( ((actor.Position.X + radius) > _right) )
            {
                actor.Position.X = _right - radius;
            }

            if( ((actor.Position.Y + radius) > _top) )
            {
                actor.Position.Y = _top - radius;
            }
            else if( ((actor.Position.Y - radius) < _bottom) )
            {
                actor.Position.Y = _bottom + radius;
            }
        }

        /// <summary>
        /// Clamps as ConstrainActorWithClamp does and, for each axis that hit, adds a force of -1.5
        /// times that velocity component. A ship moving at X 4 into the right wall gets a force of
        /// X -6; no force is added when nothing touched.
        /// </summary>
        public void ConstrainActorWithBounce( Actor actor )
        {
            float radius = actor.PhysicsData.CollisionRadius;
            Vector2 bounceForce = Vector2.Zero;

            if( ((actor.Position.X - radius) < _left) )
            {
                actor.Position.X = _left + radius;
                bounceForce.X = -(actor.Velocity.X * 1.5f);
            }
            else if( ((actor.Position.X + radius) > _right) )
            {
                actor.Position.X = _right - radius;
                bounceForce.X = -(actor.Velocity.X * 1.5f);
            }

            if( ((actor.Position.Y + radius) > _top) )
            {
                actor.Position.Y = _top - radius;
                bounceForce.Y = -(actor.Velocity.Y * 1.5f);
            }
            else if( ((actor.Position.Y - radius) < _bottom) )
            {
                actor.Position.Y = _bottom + radius;
                bounceForce.Y = -(actor.Velocity.Y * 1.5f);
            }

            if( (bounceForce != Vector2.Zero) )
            {
                actor.AddForce( bounceForce );
            }
        }

        /// <summary>
        /// Clamps like the others and deactivates the actor on any wall touch; at a corner,
        /// Deactivate is called once per axis.
        /// </summary>
        public void ConstrainAndDeactivateActor( Actor actor )
        {
            float radius = actor.PhysicsData.CollisionRadius;

            if( ((actor.Position.X - radius) < _left) )
            {
                actor.Position.X = _left + radius;
                actor.Deactivate();
            }
            else if( ((actor.Position.X + radius) > _right) )
            {
                actor.Position.X = _right - radius;
                actor.Deactivate();
            }

            if( ((actor.Position.Y + radius) > _top) )
            {
                actor.Position.Y = _top - radius;
                actor.Deactivate();
            }
            else if( ((actor.Position.Y - radius) < _bottom) )
            {
                actor.Position.Y = _bottom + radius;
                actor.Deactivate();
            }
        }

        /// <summary>
        /// Clamps, then on any wall touch explodes and deactivates the actor once. A ship with
        /// LastHitTicks above zero scores one kill for the player who last hit it, passing the
        /// victim's PlayerId.
        /// </summary>
        public void ConstrainAndExplodeActor( Actor actor )
        {
            float radius = actor.PhysicsData.CollisionRadius;
            bool explode = false;

            if( ((actor.Position.X - radius) < _left) )
            {
                actor.Position.X = _left + radius;
                explode = true;
            }
            else if( ((actor.Position.X + radius) > _right) )
            {
                actor.Position.X = _right - radius;
                explode = true;
            }

            if( ((actor.Position.Y + radius) > _top) )
            {
                actor.Position.Y = _top - radius;
                explode = true;
            }
            else if( ((actor.Position.Y - radius) < _bottom) )
            {
                actor.Position.Y = _bottom + radius;
                explode = true;
            }

            if( explode )
            {
                actor.Explode();
                actor.Deactivate();
                if( actor.ActorType == ActorType.Ship )
                {
                    Ship ship = (Ship)actor;
                    if( ship.LastHitTicks > 0 )
                    {
                        _game.GetPlayer( ship.LastHitByPlayerId ).AddKills( 1, ship.PlayerId );
                    }
                }
            }
        }

        /// <summary>
        /// Sweeps the actor's circle from _previousPosition along Velocity against the four wall
        /// planes and, on any hit, flags the bullet and moves it to the earliest hit. Only bullets
        /// may be passed in, as the flag is written through a Bullet cast.
        /// </summary>
        public void ConstrainAndDeactivateFastMovingActor( Actor actor )
        {
            float intersectionTime = 0.0f;
            float intersectionNormalForce = 0.0f;
            // Starts above any real hit time, so the first hit found always replaces it.
            float closestIntersectionTime = 999999;

            // Position, velocity and each plane's D are divided by the collision radius, so the
            // test works in units of the radius: a radius of 0.5 turns a previous position of (10,
            // 0) into (20, 0). Uniform scaling leaves hit times unchanged, so the time applies to
            // the unscaled motion.
            float inverseRadius = 1.0f / actor.PhysicsData.CollisionRadius;
            Vector3 initialPosition = new Vector3( actor._previousPosition, 0 );
            initialPosition *= inverseRadius;

            Vector3 velocity = new Vector3( actor.Velocity, 0 );
            velocity *= inverseRadius;

            foreach( Plane p in _planes )
            {
                Plane plane = new Plane( p.Normal, p.D * inverseRadius );

                if( CollisionManager.PlaneSweptCircleIntersect( plane, initialPosition, velocity, ref intersectionTime, ref intersectionNormalForce ) )
                {
                    if( intersectionTime < closestIntersectionTime )
                    {
                        closestIntersectionTime = intersectionTime;
                    }

                    ((Bullet)actor)._deactivateMe = true;
                }
            }

            if( ((Bullet)actor)._deactivateMe )
            {
                // With a hit time of 0.25, the bullet lands a quarter of the way along its
                // velocity from its previous position.
                actor.Position = actor._previousPosition + actor.Velocity * closestIntersectionTime;
            }
        }

        private bool _active = false;

        /// <summary>
        /// Update and Draw then do nothing until Initialise runs again.
        /// </summary>
        public void Deactivate()
        {
            _active = false;
        }

        /// <summary>
        /// Only grid effects other than Off, Static and Glow react, such as Dynamic. Every tile's
        /// depth drops by a random amount from RandomHelper.GetFloat(5.0f), which UpdateArenaTiles
        /// then eases back to zero.
        /// </summary>
        public void AddForce( Vector2 position, float force, float radius, Colour colour )
        {
            switch( _game.EnvironmentSettings.GridEffect )
            {
                case GridEffect.Off:
                case GridEffect.Static:
                case GridEffect.Glow:
                    break;

                default:
                    for( int w = 0; w < NumTilesX; w++ )
                    {
                        for( int h = 0; h < NumTilesY; h++ )
                        {
                            _arenaTiles[w, h].Depth -= RandomHelper.GetFloat( 5.0f );
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Texturing is switched off on the shared BasicEffect for these untextured draws and back
        /// on at the end, leaving it textured for later draws; with GridEffect.Off only the border
        /// is drawn.
        /// </summary>
        public void Draw( float percentDone )
        {
            if( !_active )
                return;

            BasicEffect effect = (BasicEffect)_game.EffectManager.GetEffect( "BasicEffect" );
            effect.TextureEnabled = false;

            // DrawBorder and DrawTiles read the effect from this field, so they must run after it
            // is set here.
            _effect = effect;

            DrawBorder( percentDone );

            switch( _game.EnvironmentSettings.GridEffect )
            {
                case GridEffect.Static:
                case GridEffect.Glow:
                case GridEffect.Dynamic:
                    DrawTiles( percentDone );
                    break;
            }

            effect.TextureEnabled = true;
        }

        public void DrawBorder( float percentDone )
        {
            BasicEffect effect = (BasicEffect)_effect;

            effect.Projection = _game.ProjectionMatrix;
            effect.View = _game.ViewMatrix;            

            foreach( EffectPass pass in _effect.CurrentTechnique.Passes )
            {
                pass.Apply();

                // Five indices give four line segments, the count passed as the primitive count.
                _game.Graphics.GraphicsDevice.DrawUserIndexedPrimitives( PrimitiveType.LineStrip, _points, 0, _points.Length, _indices, 0, _indices.Length - 1 );
            }
        }

        /// <summary>
        /// Lays the tiles out column by column from the top-left. With _right 13, the first centre
        /// is at -13 + 1.575 + 0.05 = -11.375 and each step adds 3.25, so the eighth lands at
        /// 11.375, mirroring the first. Each tile's Depth becomes its quad's z offset.
        /// </summary>
        public void DrawTiles( float percentDone )
        {
            float x = _left + (_tileWidth / 2) + 0.05f;

            _game.QuadBatch.Begin( _effect );
            for( int w = 0; w < NumTilesX; w++ )
            {
                // y restarts at the top of each column, as tiles are drawn down a column before x
                // moves right.
                float y = _top - (_tileHeight / 2) - 0.05f;
                for( int h = 0; h < NumTilesY; h++ )
                {
                    _game.QuadBatch.Draw( new QuadStruct( new Vector2( x, y ), _arenaTiles[w, h].Depth, new Vector2( _tileWidth, _tileHeight ), 0.0f ), _arenaTiles[w, h].Colour.ToColor(), RenderState.Transparent );

                    y -= (_tileHeight + TileSpacer);
                }

                x += (_tileWidth + TileSpacer);
            }
            _game.QuadBatch.End();
        }
    }
}
