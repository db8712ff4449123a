#region Using Statements
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace CowCatch
{
	/// <summary>
	/// The screen manager is a component which manages one or more GameScreen
	/// instances. It maintains a stack of screens, calls their Update and Draw
	/// methods at the appropriate times, and automatically routes input to the
	/// topmost active screen.
	/// </summary>
	public class ScreenManager : DrawableGameComponent
	{
		/// <summary>
		/// Screens are kept in the order they were added. The first is drawn underneath, and the
		/// last is drawn on top and gets input first.
		/// </summary>
		List<GameScreen> screens = new List<GameScreen>();
		/// <summary>
		/// A scratch copy of screens, rebuilt each Update so that screens added or removed during
		/// the loop do not disturb iteration.
		/// </summary>
		List<GameScreen> screensToUpdate = new List<GameScreen>();

		InputState input = new InputState();

		SpriteBatch spriteBatch;
		SpriteFont font;
		SpriteFont instructionsfont;
		SpriteFont titlefont;
		SpriteFont logofont;

		Texture2D blankTexture;
		Texture2D aButtonTexture;
		Texture2D bButtonTexture;
		Texture2D xButtonTexture;
		Texture2D logoTexture;

		/// <summary>
		/// One audio manager is shared by every screen. It is created with the screen manager, and
		/// the XACT files are loaded at that point.
		/// </summary>
		cAudioManager audioManager = new cAudioManager( );

		bool isInitialized;
		bool traceEnabled;

		public SpriteBatch SpriteBatch
		{
			get { return spriteBatch; }
		}
		public SpriteFont Font
		{
			get { return font; }
		}
		public SpriteFont TitleFont
		{
			get { return titlefont; }
		}
		public SpriteFont LogoFont
		{
			get { return logofont; }
		}
		public SpriteFont InstructionsFont
		{
			get { return instructionsfont; }
		}
		// The UI Interface Rendering Textures
		public Texture2D A_Button
		{
			get { return aButtonTexture; }
		}
		public Texture2D B_Button
		{
			get { return bButtonTexture; }
		}
		public Texture2D X_Button
		{
			get { return xButtonTexture; }
		}
		public Texture2D LogoImage 
		{
			get { return logoTexture; }
		}
		
		public Texture2D BlankTexture
		{
			get { return blankTexture; }
		}
		public InputState InputState
		{
         get { return input; }
		}
		public bool TraceEnabled
		{
			get { return traceEnabled; }
			set { traceEnabled = value; }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ScreenManager(CowCatchGame game)
			: base(game)
		{
		}
		/// <summary>
		/// Initializes the screen manager component.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			// Once this is set, AddScreen loads a screen's content immediately. Screens added
			// earlier are loaded in LoadContent instead.
			isInitialized = true;
		}
		/// <summary>
		/// Load your graphics content.
		/// </summary>
		protected override void LoadContent()
		{
			// Load content belonging to the screen manager.
			ContentManager content = Game.Content;

			spriteBatch = new SpriteBatch(GraphicsDevice);
			font = content.Load<SpriteFont>("menufont");
			instructionsfont = content.Load<SpriteFont>("instructionsfont");
			titlefont = content.Load<SpriteFont>("menutitle");
			logofont = content.Load<SpriteFont>("cowcatchlogo");

			// The UI Interface Rendering Textures
			blankTexture = content.Load<Texture2D>("blank");
			aButtonTexture = content.Load<Texture2D>("facebutton_a");
			bButtonTexture = content.Load<Texture2D>("facebutton_b");
			xButtonTexture = content.Load<Texture2D>("facebutton_x");
			logoTexture = content.Load<Texture2D>("cclogo");
			
			// Tell each of the screens to load their content.
			foreach (GameScreen screen in screens)
			{
				screen.LoadContent();
			}
		}
		/// <summary>
		/// Unload your graphics content.
		/// </summary>
		protected override void UnloadContent()
		{
			// Tell each of the screens to unload their content.
			foreach (GameScreen screen in screens)
			{
				screen.UnloadContent();
			}
		}
		/// <summary>
		/// Allows each screen to run logic.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			// Read the keyboard and gamepad.
			input.Update();

			// Make a copy of the master screen list, to avoid confusion if
			// the process of updating one screen adds or removes others.
			screensToUpdate.Clear();

			foreach (GameScreen screen in screens)
				screensToUpdate.Add(screen);

			// Let the screens update themselves.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // When the game window is not active, otherScreenHasFocus starts out true, so no
            // screen receives input this frame.
            while (screensToUpdate.Count > 0)
            {
                // Screens are visited from the top down, so the topmost screen is asked first.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
				screensToUpdate.RemoveAt(screensToUpdate.Count - 1);


                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);


                // Hidden screens and screens transitioning off neither take input nor cover the
                // screens beneath them.
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        // Only the first qualifying screen from the top handles input.
                        otherScreenHasFocus = true;
                    }

                    // If this is an active full screen we can let the next screen
                    // update. If this is a popup, the screen before that should
                    // still update as well, since it's not being covered by this screen.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

			// Print debug trace?
			if (traceEnabled)
				TraceScreens();
		}

		/// <summary>
		/// Prints a list of all the screens, for debugging.
		/// </summary>
		void TraceScreens()
		{
			List<string> screenNames = new List<string>();

			foreach (GameScreen screen in screens)
				screenNames.Add(screen.GetType().Name);

			System.Diagnostics.Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
		}
		/// <summary>
		/// Tells each screen to draw itself.
		/// </summary>
		public override void Draw(GameTime gameTime)
		{
			foreach (GameScreen screen in screens)
			{
				// Hidden screens are skipped, and the rest draw from bottom to top.
				if (screen.ScreenState == ScreenState.Hidden)
					continue;

				screen.Draw(gameTime);
			}
		}
		/// <summary>
		/// Adds a new screen to the screen manager.
		/// </summary>
		public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
		{
			// These fields are set before LoadContent because screens use ScreenManager,
			// AudioManager and ControllingPlayer while loading.
			screen.ControllingPlayer = controllingPlayer;
			screen.ScreenManager = this;
			screen.AudioManager = audioManager;
			screen.IsExiting = false;

			// If we have a graphics device, tell the screen to load content.
			if (isInitialized)
			{
				screen.LoadContent();
			}

			// A screen added during Update is not in the copied list, so it first updates on the
			// next frame.
			screens.Add(screen);
		}
		/// <summary>
		/// Removes a screen from the screen manager. You should normally
		/// use GameScreen.ExitScreen instead of calling this directly, so
		/// the screen can gradually transition off rather than just being
		/// instantly removed.
		/// </summary>
		public void RemoveScreen(GameScreen screen)
		{
			// If we have a graphics device, tell the screen to unload content.
			if (isInitialized)
			{
				screen.UnloadContent();
			}

			screens.Remove(screen);
			// The screen is also removed from the pending list, so a screen removed mid-Update is
			// not updated again in the same frame.
			screensToUpdate.Remove(screen);
		}
		/// <summary>
		/// Expose an array holding all the screens. We return a copy rather
		/// than the real master list, because screens should only ever be added
		/// or removed using the AddScreen and RemoveScreen methods.
		/// </summary>
		public GameScreen[] GetScreens()
		{
			return screens.ToArray();
		}
		/// <summary>
		/// Helper draws a translucent black fullscreen sprite, used for fading
		/// screens in and out, and for darkening the background behind popups.
		/// </summary>
		public void FadeBackBufferToBlack(int alpha)
		{
			Viewport viewport = GraphicsDevice.Viewport;

			// This begins its own batch, so it must not be called between another Begin and End on
			// this sprite batch.
			spriteBatch.Begin();

			spriteBatch.Draw(blankTexture, 
							 new Rectangle(0, 0, viewport.Width, viewport.Height),
							 new Color(0, 0, 0, alpha));

			spriteBatch.End();
		}
	}
}
