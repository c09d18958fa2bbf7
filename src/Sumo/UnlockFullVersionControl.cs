/*
 * Shows one gamepad's sign-in status during trial mode, and lets a signed-in player who may
 * purchase open the marketplace with the A button. Outside callers report sign-in changes through
 * SignedIn, SetGamer and SignedOut, which set the state and the player name. OnUpdate drops the
 * state to Disconnected when the pad is lost and moves it to ConnectedSignedOut when the pad
 * returns. OnDraw reads the same state to pick the profile image, the two text lines and the
 * button icon, and fades them with the overlay opacity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
	public class UnlockFullVersionControl : MenuControl
	{
		public Vector2 ImageSize = Vector2.One;

		public string PlayerName;
		public BitmapFont Font;
		public Vector2 FontSize;
        public Colour NameTint;
		public TextAlign TextAlign = TextAlign.CentreLeft;
		public PlayerIndex PlayerIndex;

		/// <summary>
		/// Shared by OnUpdate, OnDraw and the sign-in methods; the two signed-in states are reached
		/// only through SignedIn.
		/// </summary>
		private UnockFullVersionState _unockFullVersionState;
		private TextureInfo _signedInTextureInfo;
		private TextureInfo _disconnectedTextureInfo;
		private TextureInfo _signedOutTextureInfo;
        private TextureInfo _aButtonTextureInfo;
        private QuadStruct _profileQuad;
        private QuadStruct _aButtonQuad;

		/// <summary>
		/// Loads the fixed textures here; the signed-in picture depends on the gamer tag, so
		/// SetGamer resolves it later.
		/// </summary>
		public UnlockFullVersionControl(SumoGame game) : base(game)
		{
			_disconnectedTextureInfo = _game.TextureManager.GetTextureInfo("SumoProfileOutline");
			_signedOutTextureInfo = _game.TextureManager.GetTextureInfo("SumoProfile");
			_aButtonTextureInfo = _game.TextureManager.GetTextureInfo("AButton");
		}

		public override Rect Bounds
		{
			get
			{
				return new Rect();
			}
		}

		public UnockFullVersionState UnockFullVersionState
		{
			get { return _unockFullVersionState; }
		}

		protected override void OnUpdate()
		{
			// Nothing changes while the system guide is open or once the game leaves trial mode,
			// so the state keeps its last value.
			if (Microsoft.Xna.Framework.GamerServices.Guide.IsVisible || BaseGame.IsTrialMode == false) { return; }

			// Losing the pad overrides every other state, and this check runs again on each
			// update.
			if (GamePad.GetState(PlayerIndex).IsConnected == false)
			{
				_unockFullVersionState = UnockFullVersionState.Disconnected;
				return;
			}

			switch (_unockFullVersionState)
			{
				// After reconnection the control treats the pad as signed out until SignedIn
				// reports otherwise.
				case UnockFullVersionState.Disconnected :
					_unockFullVersionState = UnockFullVersionState.ConnectedSignedOut;
					break;
				case UnockFullVersionState.ConnectedSignedInCanPurchase :
					// Only this state reacts to input: pressing A on this control's pad opens the
					// marketplace for that player.
					if (InputHelper.GamePadAJustPressed(PlayerIndex))
					{
						Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(PlayerIndex);
					}
					break;
				case UnockFullVersionState.ConnectedSignedOut:
					break;
				case UnockFullVersionState.ConnectedSignedInCantPurchase:
					break;
			}
		}

		protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
		{
			// Each colour keeps its RGB and has its alpha multiplied by the overlay opacity, e.g.
			// alpha 1 at opacity 0.4 draws at 0.4.
			Colour tempTint = Tint;

			tempTint.A = tempTint.A * Overlay.Opacity;
			Color tint = tempTint.ToColor();

			tempTint = NameTint;
			tempTint.A = tempTint.A * Overlay.Opacity;
			Color nameColour = tempTint.ToColor();

			// Text starts past the right edge of the profile image plus a fixed gap: with
			// ImageSize.X of 2 it begins 1.65 units right of RelativePosition.
			float textEdgeOffset = (ImageSize.X / 2f) + 0.65f;
			// The two text lines sit half a font height above and below the control's vertical
			// centre.
			Vector2 upperTextPosition = new Vector2
			{
				X = RelativePosition.X + textEdgeOffset,
				Y = RelativePosition.Y + (FontSize.Y / 2f)
			};

			Vector2 lowerTextPosition = new Vector2
			{
				X = RelativePosition.X + textEdgeOffset,
				Y = RelativePosition.Y - (FontSize.Y / 2f)
			};

			Vector2 tempFontSize;
			Vector2 tempImageSize;
            Vector2 buttonSize = new Vector2(0.8f);
            // In explode mode, the font, image and button sizes are interpolated by opacity
            // between triple size and base size.
            if (_game.EnvironmentSettings.AnimatedMenus == AnimateMenus.Explode)
			{
				tempFontSize = VectorHelper.Lerp(FontSize * 3f, FontSize, Overlay.Opacity);
				tempImageSize = VectorHelper.Lerp(ImageSize * 3f, ImageSize, Overlay.Opacity);
                buttonSize = VectorHelper.Lerp(new Vector2(3), buttonSize, Overlay.Opacity);
			}
			else
			{
				tempFontSize = FontSize;
				tempImageSize = ImageSize;
			}

            // The button icon sits at the lower text line's height, offset along X by a multiple
            // of the current font width.
            Vector2 aButtonPos = new Vector2
            {
                X = RelativePosition.X + (tempFontSize.X * 6.2f),
                Y = RelativePosition.Y - FontSize.Y / 2f
            };
			// Quads are rebuilt on every draw because position and animated sizes can change
			// between frames.
			_profileQuad = new QuadStruct(RelativePosition, tempImageSize, 0f);
			_aButtonQuad = new QuadStruct(aButtonPos, buttonSize, 0f);


			switch (_unockFullVersionState)
			{
				case UnockFullVersionState.Disconnected:
					worldSpriteBatch.DrawString(Font, upperTextPosition, tempFontSize, "pad not connected", TextAlign, nameColour, RenderState);
					worldSpriteBatch.DrawString(Font, lowerTextPosition, tempFontSize, "connect pad and sign in to unlock full version", TextAlign, tint, RenderState);
                    worldSpriteBatch.Draw(_profileQuad, _disconnectedTextureInfo.TextureId, _disconnectedTextureInfo.SourceRect, tint, RenderState);
					break;
				case UnockFullVersionState.ConnectedSignedOut:
					worldSpriteBatch.DrawString(Font, upperTextPosition, tempFontSize, "not signed in", TextAlign, nameColour, RenderState);
					worldSpriteBatch.DrawString(Font, lowerTextPosition, tempFontSize, "sign in to unlock full version", TextAlign, tint, RenderState);
                    worldSpriteBatch.Draw(_profileQuad, _signedOutTextureInfo.TextureId, _disconnectedTextureInfo.SourceRect, tint, RenderState);
					break;
				case UnockFullVersionState.ConnectedSignedInCanPurchase:
                    worldSpriteBatch.Draw(_profileQuad, _signedInTextureInfo.TextureId, _disconnectedTextureInfo.SourceRect, tint, RenderState);
					// The name line is skipped when no gamer tag has been set.
					if (string.IsNullOrEmpty(PlayerName) == false)
					{
						worldSpriteBatch.DrawString(Font, upperTextPosition, tempFontSize, PlayerName, TextAlign, nameColour, RenderState);
					}
					// The run of spaces leaves room in the prompt for the A-button icon drawn
					// below.
					worldSpriteBatch.DrawString(Font, lowerTextPosition, tempFontSize, "press   to unlock full version", TextAlign, tint, RenderState);
					
					// The button gets its own green tint, with alpha set straight to the opacity
					// rather than multiplied.
					tempTint = Colour.Green;
					tempTint.A = Overlay.Opacity;

					tint = tempTint.ToColor();
					worldSpriteBatch.Draw(_aButtonQuad, _aButtonTextureInfo.TextureId, _disconnectedTextureInfo.SourceRect, tint, RenderState);
					break;
				case UnockFullVersionState.ConnectedSignedInCantPurchase:
					worldSpriteBatch.Draw(_profileQuad, _signedInTextureInfo.TextureId, _disconnectedTextureInfo.SourceRect, tint, RenderState);
					if (string.IsNullOrEmpty(PlayerName) == false)
					{
						worldSpriteBatch.DrawString(Font, upperTextPosition, tempFontSize, PlayerName, TextAlign, nameColour, RenderState);
					}
					worldSpriteBatch.DrawString(Font, lowerTextPosition, tempFontSize, "not allowed to purchase content", TextAlign, tint, RenderState);
					break;
			}
		}

		public void PadConnected()
		{
		}

		/// <summary>
		/// Picks one of the two signed-in states from the purchase permission, then records the
		/// gamer tag and its picture.
		/// </summary>
		public void SignedIn(string gamerTag, bool canPurchaseContent)
		{
			if (canPurchaseContent)
			{
				_unockFullVersionState = UnockFullVersionState.ConnectedSignedInCanPurchase;
			}
			else
			{
				_unockFullVersionState = UnockFullVersionState.ConnectedSignedInCantPurchase;
			}
			SetGamer(gamerTag);
		}

		public void SetGamer(string gamerTag)
		{
			PlayerName = gamerTag;
			// Looks up a texture registered under the gamer tag and falls back to the generic
			// signed-out profile image when the lookup returns null.
			_signedInTextureInfo = _game.TextureManager.GetTextureInfo(gamerTag) ?? _signedOutTextureInfo;
		}

		public void SignedOut()
		{
			// Replaces the gamer tag with a local name for the pad; the signed-out draw path
			// prints fixed text, not this name.
			_unockFullVersionState = UnockFullVersionState.ConnectedSignedOut;
			SetLocalName();
		}

		private void SetLocalName()
		{
			// Any pad index outside One to Four leaves PlayerName unchanged.
			switch (PlayerIndex)
			{
				case PlayerIndex.One:
					PlayerName = "player1";
					break;
				case PlayerIndex.Two:
					PlayerName = "player2";
					break;
				case PlayerIndex.Three:
					PlayerName = "player3";
					break;
				case PlayerIndex.Four:
					PlayerName = "player4";
					break;
			}
		}

		private bool IsControllerSignedIn()
		{
			// True as soon as any signed-in gamer is bound to this control's pad index.
			foreach (Microsoft.Xna.Framework.GamerServices.SignedInGamer player in Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers)
			{
				if (player.PlayerIndex == PlayerIndex)
				{
					return true;
				}
			}
			return false;
		}
	}
}
