using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// The first multiplayer screen: the four seats, one per pad. A pad joins its own seat with A;
    /// the keyboard joins the first free seat whose pad is not connected with enter or space; a
    /// click on a free seat joins the keyboard and mouse there (and a click on the keyboard's seat
    /// switches it between keys only and keys with the mouse). Next saves the seats (a profile
    /// name for each joined one, the human count) and goes on to choose the bots.
    /// </summary>
    public class ChoosePlayersMenu : Menu
    {
        private static readonly float[] SeatX = { -9.0f, -3.0f, 3.0f, 9.0f };
        private const float SeatY = 1.0f;

        public static ControlType Player1ControlType;

        public static ControlType Player2ControlType;

        public static ControlType Player3ControlType;

        public static ControlType Player4ControlType;

        private readonly ChoosePlayerState[] _states = new ChoosePlayerState[4];
        private readonly ControlType[] _controlTypes = new ControlType[4];
        private readonly ImageControl[] _seatImages = new ImageControl[4];
        private readonly LabelControl[] _nameLabels = new LabelControl[4];
        private readonly LabelControl[] _stateLabels = new LabelControl[4];
        private int _keyboardSeat = -1;

        // The join buttons as they were last frame, and whether a device joined with the press it
        // still holds (so that the same press does not also click next).
        private bool _keyboardDown;
        private bool _mouseDown;
        private readonly bool[] _padDown = new bool[4];
        private bool _keyboardFresh;
        private readonly bool[] _padFresh = new bool[4];

        public ChoosePlayersMenu(SumoGame game, string title)
            : base(game, title)
        {
            LabelControl helpLabel = new LabelControl( _game );
            helpLabel.Position = new Vector2( 0.0f, 4.5f );
            helpLabel.Text = "pads press A to join, the keyboard enter or space, the mouse a click";
            helpLabel.Font = _bitmapFont;
            helpLabel.FontSize = SmallFontSize;
            helpLabel.Tint = CaptionColour;
            helpLabel.TextAlign = TextAlign.Centre;
            AddControl( helpLabel, -1 );

            for( int i = 0; i < 4; i++ )
            {
                _seatImages[i] = new ImageControl( _game );
                _seatImages[i].Position = new Vector2( SeatX[i], SeatY + 1.5f );
                _seatImages[i].Size = new Vector2( 2.0f );
                _seatImages[i].TextureInfo = _game.TextureManager.GetTextureInfo( "SumoProfile" );
                _seatImages[i].Tint = StandardColour;
                AddControl( _seatImages[i], -1 );

                _nameLabels[i] = NewLabel( new Vector2( SeatX[i], SeatY ), FontSize );
                _stateLabels[i] = NewLabel( new Vector2( SeatX[i], SeatY - 0.8f ), SmallFontSize );
            }

            TextButtonControl nextButton = new TextButtonControl( _game );
            nextButton.Position = new Vector2( 0.0f, -5.0f );
            nextButton.Text = "next";
            nextButton.Click += new EventHandler( NextButtonClick );
            nextButton.Font = _bitmapFont;
            nextButton.FontSize = FontSize;
            nextButton.Tint = StandardColour;
            nextButton.TextAlign = TextAlign.Centre;
            nextButton.HelpText = "go on to choose the bots";

            TextButtonControl backButton = new TextButtonControl( _game );
            backButton.Position = new Vector2( 0.0f, -6.0f );
            backButton.Text = "back";
            backButton.Click += new EventHandler( BackButtonClick );
            backButton.Font = _bitmapFont;
            backButton.FontSize = FontSize;
            backButton.Tint = StandardColour;
            backButton.TextAlign = TextAlign.Centre;
            backButton.HelpText = "return to the previous menu";

            AddControl( nextButton, 0 );
            AddControl( backButton, 1 );
            ClearSeats();
        }

        /// <summary>
        /// The number of seats joined.
        /// </summary>
        public int HumanCount
        {
            get { return Array.FindAll( _states, state => state == ChoosePlayerState.LocalProfileJoined ).Length; }
        }

        protected override void OnAddedToManager()
        {
            ClearSeats();
            // Buttons already held when the menu opens (the press that opened it) join nobody.
            _keyboardDown = true;
            _mouseDown = true;
            for( int i = 0; i < 4; i++ )
                _padDown[i] = true;
        }

        protected override bool OnBack()
        {
            Close();
            return true;
        }

        protected override void OnUpdate()
        {
            // The buttons are followed while later menus cover this one, but join only on top.
            bool top = _menuManager.TopMenu == this;
            KeyboardState keys = Keyboard.GetState();
            bool keyboardDown = keys.IsKeyDown( Keys.Enter ) || keys.IsKeyDown( Keys.Space );
            if( top && keyboardDown && !_keyboardDown )
                JoinKeyboard( ControlType.GamePadKeyboard );
            _keyboardFresh &= keyboardDown;
            _keyboardDown = keyboardDown;

            bool mouseDown = Mouse.GetState().LeftButton == ButtonState.Pressed;
            if( top && mouseDown && !_mouseDown )
                ClickSeat( _menuManager.MousePosition );
            _mouseDown = mouseDown;

            for( int i = 0; i < 4; i++ )
            {
                GamePadState pad = GamePad.GetState( (PlayerIndex)i );
                if( _states[i] != ChoosePlayerState.LocalProfileJoined )
                    _states[i] = pad.IsConnected ? ChoosePlayerState.PadConnected : ChoosePlayerState.PadDisconnected;
                bool padDown = pad.IsButtonDown( Buttons.A );
                if( top && padDown && !_padDown[i] )
                    JoinPad( i );
                _padFresh[i] &= padDown;
                _padDown[i] = padDown;
            }

            ShowSeats();
        }

        /// <summary>
        /// Joins the keyboard (once) to the first free seat without a connected pad, or else the
        /// first free seat.
        /// </summary>
        public void JoinKeyboard( ControlType controlType )
        {
            if( _keyboardSeat != -1 )
                return;
            int seat = Array.IndexOf( _states, ChoosePlayerState.PadDisconnected );
            if( seat == -1 )
                seat = Array.IndexOf( _states, ChoosePlayerState.PadConnected );
            if( seat == -1 )
                return;
            Join( seat, controlType );
            _keyboardSeat = seat;
            _keyboardFresh = true;
        }

        /// <summary>
        /// Joins a pad to its own seat, if the keyboard has not taken it.
        /// </summary>
        public void JoinPad( int seat )
        {
            if( _states[seat] == ChoosePlayerState.LocalProfileJoined )
                return;
            Join( seat, ControlType.GamePadKeyboard );
            _padFresh[seat] = true;
        }

        private void Join( int seat, ControlType controlType )
        {
            _states[seat] = ChoosePlayerState.LocalProfileJoined;
            _controlTypes[seat] = controlType;
            _game.PlaySound( "MenuItemSelect" );
            ShowSeats();
        }

        private void ClickSeat( Vector2 position )
        {
            for( int i = 0; i < 4; i++ )
            {
                if( Math.Abs( position.X - SeatX[i] ) > 2.5f || Math.Abs( position.Y - SeatY - 0.5f ) > 2.0f )
                    continue;
                if( i == _keyboardSeat )
                {
                    _controlTypes[i] = _controlTypes[i] == ControlType.Mouse ? ControlType.GamePadKeyboard : ControlType.Mouse;
                    _game.PlaySound( "MenuItemChange" );
                }
                else if( _keyboardSeat == -1 && _states[i] != ChoosePlayerState.LocalProfileJoined )
                {
                    Join( i, ControlType.Mouse );
                    _keyboardSeat = i;
                }
            }
        }

        private void NextButtonClick( object sender, EventArgs e )
        {
            // A press that joins a player (now, or earlier this frame) does not also go on.
            if( _keyboardFresh || Array.IndexOf( _padFresh, true ) != -1 )
                return;
            KeyboardState keys = Keyboard.GetState();
            if( _keyboardSeat == -1 && !_keyboardDown && (keys.IsKeyDown( Keys.Enter ) || keys.IsKeyDown( Keys.Space )) )
            {
                _keyboardDown = true;
                JoinKeyboard( ControlType.GamePadKeyboard );
                return;
            }
            for( int i = 0; i < 4; i++ )
            {
                if( !_padDown[i] && _states[i] != ChoosePlayerState.LocalProfileJoined && GamePad.GetState( (PlayerIndex)i ).IsButtonDown( Buttons.A ) )
                {
                    _padDown[i] = true;
                    JoinPad( i );
                    return;
                }
            }

            SaveOptions();
            _menuManager.AddMenu( _menuManager.GetMenu( MenuType.ChooseBots ) );
        }

        private void BackButtonClick( object sender, EventArgs e )
        {
            OnBack();
        }

        /// <summary>
        /// Writes the seats to the game options: the built-in profile name of each joined seat (an
        /// empty name for the others), the number of humans, and each seat's controls.
        /// </summary>
        private void SaveOptions()
        {
            GameOptions options = _game.EnvironmentSettings.GameOptions;
            string[] names = new string[4];
            for( int i = 0; i < 4; i++ )
                names[i] = _states[i] == ChoosePlayerState.LocalProfileJoined ? _game.BuiltInPlayerNames[i] : string.Empty;
            options.Player1 = names[0];
            options.Player2 = names[1];
            options.Player3 = names[2];
            options.Player4 = names[3];
            options.HumanCount = HumanCount;
            options.PlayerCount = options.HumanCount + options.BotCount;
            Player1ControlType = _controlTypes[0];
            Player2ControlType = _controlTypes[1];
            Player3ControlType = _controlTypes[2];
            Player4ControlType = _controlTypes[3];
        }

        private void ClearSeats()
        {
            for( int i = 0; i < 4; i++ )
            {
                _states[i] = GamePad.GetState( (PlayerIndex)i ).IsConnected ? ChoosePlayerState.PadConnected : ChoosePlayerState.PadDisconnected;
                _controlTypes[i] = ControlType.Unknown;
                _padFresh[i] = false;
            }
            _keyboardSeat = -1;
            _keyboardFresh = false;
            ShowSeats();
        }

        private void ShowSeats()
        {
            for( int i = 0; i < 4; i++ )
            {
                bool joined = _states[i] == ChoosePlayerState.LocalProfileJoined;
                _nameLabels[i].Text = joined ? _game.BuiltInPlayerNames[i] : "seat " + (i + 1);
                _nameLabels[i].Tint = joined ? StandardColour : LabelColour;
                _seatImages[i].Tint = joined ? Colour.White : LabelColour;
                if( joined )
                    _stateLabels[i].Text = i != _keyboardSeat ? "pad" : _controlTypes[i] == ControlType.Mouse ? "keys and mouse" : "keyboard";
                else if( _states[i] == ChoosePlayerState.PadConnected )
                    _stateLabels[i].Text = "press A";
                else
                    _stateLabels[i].Text = _keyboardSeat == -1 ? "enter or click" : "connect a pad";
            }
        }

        private LabelControl NewLabel( Vector2 position, Vector2 fontSize )
        {
            LabelControl label = new LabelControl( _game );
            label.Position = position;
            label.Font = _bitmapFont;
            label.FontSize = fontSize;
            label.Tint = LabelColour;
            label.TextAlign = TextAlign.Centre;
            AddControl( label, -1 );
            return label;
        }
    }
}
