/*
 * Runs one round of the game. LoadContent builds the background, clouds, UFO, cows, catcher and
 * particle effects, resets the static cGamePlay state for the chosen game type and starts the
 * music. Each frame, HandleInput moves the catcher and may push the pause menu; the ScreenManager
 * calls it for the first active screen. Update advances every object, lets cows be caught, and
 * requests the HUD text, and Draw renders everything back to front. Score, lives, time and the
 * game-over flag live in cGamePlay; once it reports game over, Update stores a qualifying high
 * score and pushes the summary screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace CowCatch
{
	/// <summary>
	/// This screen implements the actual game logic.
	/// </summary>
	class GameplayScreen : GameScreen
	{
		/// <summary>
		/// This screen's own ContentManager, so UnloadContent releases only the assets loaded here
		/// and leaves Game.Content, which the ScreenManager uses, untouched.
		/// </summary>
		ContentManager content;
		SpriteFont gameFont;
		SpriteFont spriteFont;
		SpriteBatch spriteBatch;

		cSprite bgsprite;
		cUFO ufo;
		cCows cows;
		cClouds clouds;
		cCatcher catcher;
		cParticleManager particleManager;

		/// <summary>
		/// Kept so the summary screen pushed at game over gets the same game type.
		/// </summary>
		eGameType mGameType;
		/// <summary>
		/// Set from ControllingPlayer in every HandleInput call and used for rumble and the
		/// gamertag lookup; until the first HandleInput it holds the default PlayerIndex.One.
		/// </summary>
		PlayerIndex currentPlayerIndex;

		/// <summary>
		/// The SignedIn handler attached here is detached in Update's game-over branch, and at the
		/// latest when the screen is removed and unloads.
		/// </summary>
		public GameplayScreen( eGameType GameTypeIn)
		{
			TransitionOnTime = TimeSpan.FromSeconds(1.5);
			TransitionOffTime = TimeSpan.FromSeconds(0.5);

			mGameType = GameTypeIn;

			SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
		}

		/// <summary>
		/// Load graphics content for the game.
		/// </summary>
		public override void LoadContent()
		{
			// Reuses an existing manager if LoadContent runs again.
			if (content == null)
				content = new ContentManager(ScreenManager.Game.Services, "Content");

			gameFont = content.Load<SpriteFont>("gamefont");


			bgsprite = new cSprite();
			clouds = new cClouds();
			ufo = new cUFO();
			cows = new cCows();
			catcher = new cCatcher();
			particleManager = new cParticleManager();

			// cGamePlay is static, so it must be reset here for each new round before anything
			// reads it, such as UFOVelocity further down.
			cGamePlay.Initialize(mGameType);
			// Requires the screen to have been added with a controlling player; Value throws on a
			// null PlayerIndex?.
			cGamePlay.CurrentPlayerIndex = ControllingPlayer.Value;

            AudioManager.PlayMusicCue("gamemusic");
			cGamePlay.AudioManager = AudioManager;

			spriteBatch = ScreenManager.SpriteBatch;

			bgsprite.LoadContent(content, "background");
			bgsprite.Position = new Vector2(0.0f, 0.0f);
			bgsprite.AllowedArea = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height);

			clouds.LoadContent(content, 6, new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height));

			catcher.LoadContent(content, "catcher");
			// On a 1280-wide viewport the allowed area runs from x 40 with width 1190, so the
			// catcher is kept off both edges.
			catcher.Position = new Vector2(340.0f, 590); 
			catcher.AllowedArea = new Rectangle(40, 0, ScreenManager.GraphicsDevice.Viewport.Width - 90, ScreenManager.GraphicsDevice.Viewport.Height);

			ufo.LoadContent(content, "ufo_sprite");
			// Starts the UFO at least 350 pixels from each side, e.g. between 350 and 930 on a
			// 1280-wide viewport.
			ufo.Position = new Vector2(cUtility.RandomRange(350, ScreenManager.GraphicsDevice.Viewport.Width - 350), 90);
			ufo.Velocity  = cGamePlay.UFOVelocity  ;
			ufo.AllowedArea = new Rectangle(10, 0, ScreenManager.GraphicsDevice.Viewport.Width - 40, ScreenManager.GraphicsDevice.Viewport.Height);

			cows.LoadContent(content, "cow");
			cows.AllowedArea = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height - 80);
			cows.AudioManager = AudioManager;

			particleManager.LoadContent(
				content.Load<Texture2D>("trail"),
				content.Load<Texture2D>("sparkle"),
				ufo.Position,
				content.Load<Texture2D>("beam"),
				content.Load<Texture2D>("splash"),
				content.Load<Texture2D>("smoke"));

			spriteFont = content.Load<SpriteFont>("Cow Catch");
			cows.Font = content.Load<SpriteFont>("floatingscore");

			// Keeps the time spent loading from being seen as one long frame by the next update.
			ScreenManager.Game.ResetElapsedTime();
		}

		/// <summary>
		/// Unload graphics content used by the game.
		/// </summary>
		public override void UnloadContent()
		{
			SignedInGamer.SignedIn -= new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
			content.Unload();
		}


		/// <summary>
		/// Updates the state of the game. This method checks the GameScreen.IsActive
		/// property, so the game will stop updating when the pause menu is active,
		/// or if you tab away to a different application.
		/// </summary>
		public override void Update(GameTime gameTime, bool otherScreenHasFocus,
													   bool coveredByOtherScreen)
		{
			// Presence is written only while the game has focus; otherwise the rumble is cleared
			// so the controller stops vibrating.
			if (!otherScreenHasFocus)
			{
				foreach (SignedInGamer gamer in Gamer.SignedInGamers)
				{
					gamer.Presence.PresenceValue = cGamePlay.Score;
					gamer.Presence.PresenceMode = (GamerPresenceMode)26;
				}
			}
			else
			{
				cRumble.ClearRumble(currentPlayerIndex);
			}

            base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );


			if (IsActive)
			{

				if (cGamePlay.GameOver == true)
				{
					// Falls back to "Player" when no gamer is signed in on the controlling index.
					string playerName = GetSignedInGamertag(currentPlayerIndex);

					if (playerName != null)
					{
						cGamePlay.Player = playerName;
					}
					else
					{
						cGamePlay.Player = "Player";
					}



					HighScores highScores = new HighScores();
					//update it
					if (highScores.CheckHighScore(cGamePlay.GameType, cGamePlay.Score))
					{
						highScores.UpdateHighScores(cGamePlay.GameType, cGamePlay.Score);
					}

					cSpriteFontFloating.Clear();

					// Detached here so a sign-in after the round ends no longer changes
					// cGamePlay.Player.
					SignedInGamer.SignedIn -= new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);

					ScreenManager.AddScreen(new GameSummaryScreen(mGameType), null);

					cRumble.ClearRumble(currentPlayerIndex);
				}
				// The rest of Update still runs in the frame that handles game over.
				cRumble.Update(gameTime, cGamePlay.CurrentPlayerIndex);

				cSpriteFont.Update();
				cSpriteFontFloating.Update(gameTime);

				ufo.Update(gameTime);

				// Cows get the UFO's beam point: its horizontal centre and 3 pixels below its top,
				// e.g. a UFO at x 500 that is 120 wide gives x 560.
				cows.Update(gameTime, new Vector2(ufo.Position.X + (ufo.Size.X / 2), ufo.Position.Y + 3));

				catcher.Update(gameTime);

				clouds.Update(gameTime);

				// After game over the objects keep animating, but no more cows can be caught.
				if (cGamePlay.GameOver == false)
				{
					//catch some cows
					cows.CatchCows(catcher.Position, catcher.Size);
				}

				particleManager.Update(
					new Vector2(ufo.Position.X + ufo.Size.X / 2, ufo.Position.Y + ufo.Size.Y / 2),
					cows.GetPowerCowsPositions());

				AudioManager.Update();

				// Runs after the objects are updated, so a game over it sets is handled by the
				// check at the top of the next frame.
				cGamePlay.Update(gameTime);

				if (cGamePlay.GameType == eGameType.Standard || cGamePlay.GameType == eGameType.StandardHardcore)
				{
					// Text requested here is rendered by the cSpriteFont.Draw call in Draw.
					cSpriteFont.DrawText(spriteFont, new Vector2(100, 40), "Score: " + cGamePlay.Score.ToString() + "  x" + cGamePlay.ComboCount);
					cSpriteFont.DrawText(spriteFont, new Vector2(1000, 40), "Lives: " + cGamePlay.Lives.ToString());
					cSpriteFont.DrawText(spriteFont, new Vector2(550, 40), "Time: " + cGamePlay.ElapsedTimeSpan.Minutes.ToString() + ":" + cGamePlay.ElapsedTimeSpan.Seconds.ToString().PadLeft(2, '0'));
				}
				else if (cGamePlay.GameType == eGameType.Timed || cGamePlay.GameType == eGameType.TimedHardcore)
				{
					cSpriteFont.DrawText(spriteFont, new Vector2(100, 40), "Score: " + cGamePlay.Score.ToString() + "  x" + cGamePlay.ComboCount);
					// Shows a countdown: with 2:00 allowed and 1:35 elapsed, diff is 0:25; PadLeft
					// turns 5 seconds into "05".
					TimeSpan diff = cGamePlay.MaxTimeSpan - cGamePlay.ElapsedTimeSpan;
					cSpriteFont.DrawText(spriteFont, new Vector2(550, 40), "Time: " + diff.Minutes.ToString() + ":" + diff.Seconds.ToString().PadLeft(2, '0'));
				}
			}
		}

		/// <summary>
		/// Lets the game respond to player input. Unlike the Update method,
		/// this will only be called when the gameplay screen is active.
		/// </summary>
		public override void HandleInput(InputState input)
		{
			// The cast throws if ControllingPlayer is null.
			currentPlayerIndex = (PlayerIndex)ControllingPlayer;

			int currentPlayerIndexInt = (int)ControllingPlayer;
			KeyboardState keyboardState = input.CurrentKeyboardStates[currentPlayerIndexInt];
			GamePadState gamePadState = input.CurrentGamePadStates[currentPlayerIndexInt];

			// Pauses when the pad has dropped out after having been connected, as well as on a
			// pause press.
			bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[currentPlayerIndexInt];

			if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
			{
				ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
			}


			// The catcher still takes input in the frame that pushes the pause menu.
			catcher.ControlCatcher(input, currentPlayerIndexInt);
		}


		public override void Draw(GameTime gameTime)
		{
			ScreenManager.GraphicsDevice.Clear(Color.CornflowerBlue);

			// Deferred mode draws in call order, so the calls below paint back to front:
			// background, clouds, particles, cows, UFO, catcher, then the HUD text.
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);			
			
			bgsprite.Draw(spriteBatch);

			clouds.Draw(spriteBatch);

			particleManager.Draw(spriteBatch);

			cows.Draw(spriteBatch);

			ufo.Draw(spriteBatch);

			catcher.Draw(spriteBatch);

			cGamePlay.Draw(spriteBatch);

			cSpriteFont.Draw(spriteBatch);
			cSpriteFontFloating.Draw(spriteBatch);

            spriteBatch.End();

            // If the game is transitioning on or off 
			base.Draw(gameTime);
			
			// The fade is drawn after End so it darkens the whole finished frame while the screen
			// transitions.
			if (TransitionPosition > 0)
				ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
		}

		void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
		{
			// Only a sign-in on this screen's controlling player renames the player.
			if (e.Gamer.PlayerIndex == ControllingPlayer)
			{
				cGamePlay.Player = e.Gamer.Gamertag;
			}
		}

		/// <summary>
		/// Returns null when no signed-in gamer uses the given index.
		/// </summary>
		string GetSignedInGamertag(PlayerIndex playerIndex)
		{
			foreach (SignedInGamer gamer in Gamer.SignedInGamers)
			{
				if (gamer.PlayerIndex == playerIndex)
				{
					return gamer.Gamertag;
				}
			}

			return null;
		}
	}
}
