using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace CowCatch
{
    /// <summary>
    /// The main menu screen is the first thing displayed when the game starts up.
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
		MenuEntry playGameMenuEntry;
		MenuEntry optionsMenuEntry;
		MenuEntry instructionsMenuEntry;
		MenuEntry highScoresMenuEntry;
		MenuEntry creditsMenuEntry;
		MenuEntry exitMenuEntry;

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen() : base("Main Menu")
        {
			// The flag starts off. It is turned on before opening Play Game or Options, and off
			// before opening the other screens.
			ShowStorageErrorDuringTransition = false;
			
			// Create our menu entries.
			playGameMenuEntry = new MenuEntry("Play Game");
			highScoresMenuEntry = new MenuEntry("High Scores");
			optionsMenuEntry = new MenuEntry("Options");
			instructionsMenuEntry = new MenuEntry("How To Play");
			creditsMenuEntry = new MenuEntry("Credits");
			exitMenuEntry = new MenuEntry("Exit");

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
			optionsMenuEntry.Selected += OptionsMenuEntrySelected;
			instructionsMenuEntry.Selected += InstructionsMenuEntrySelected;
			highScoresMenuEntry.Selected += HighScoresMenuEntrySelected;
			creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            // Exit reuses OnCancel, so it asks for confirmation just like backing out of the menu.
            exitMenuEntry.Selected += OnCancel;
			
            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
			// Entries appear in the order they are added here, not the order they were created
			// above.
			MenuEntries.Add(highScoresMenuEntry);
			MenuEntries.Add(optionsMenuEntry);
			MenuEntries.Add(instructionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

		public override void LoadContent()
		{
            // Music starts whenever this screen's content is loaded, which AddScreen does as soon
            // as the manager is initialized.
            AudioManager.PlayMusicCue("menumusic");
		}


        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
		void PlayGameMenuEntrySelected( object sender, PlayerIndexEventArgs e )
		{
			ShowStorageErrorDuringTransition = true;

			// Screens opened from this menu are added without a controlling player.
			ScreenManager.AddScreen( new GameTypeScreen(), null );

		}

		/// <summary>
		/// Event handler for when the Options menu entry is selected.
		/// </summary>
		void OptionsMenuEntrySelected( object sender, PlayerIndexEventArgs e )
		{
			ShowStorageErrorDuringTransition = true;

			ScreenManager.AddScreen( new OptionsMenuScreen(), null );

		}

		/// <summary>
		/// Event handler for when the Instructions menu entry is selected.
		/// </summary>
		void InstructionsMenuEntrySelected( object sender, PlayerIndexEventArgs e )
		{
			// as we are going to add a new screen to current, we need to turn off ShowStorageError during transition off
			ShowStorageErrorDuringTransition = false;

			ScreenManager.AddScreen( new InstructionsScreen(), null );

		}

		/// <summary>
		/// Event handler for when the High Scores menu entry is selected.
		/// </summary>
		void HighScoresMenuEntrySelected( object sender, PlayerIndexEventArgs e )
		{
			// as we are going to add a new screen to current, we need to turn off ShowStorageError during transition off
			ShowStorageErrorDuringTransition = false;

			ScreenManager.AddScreen( new HighScoreScreen(), null );

		}

		/// <summary>
		/// Event handler for when the Credits menu entry is selected.
		/// </summary>
		void CreditsMenuEntrySelected( object sender, PlayerIndexEventArgs e )
		{
			// as we are going to add a new screen to current, we need to turn off ShowStorageError during transition off
			ShowStorageErrorDuringTransition = false;

			ScreenManager.AddScreen( new CreditsScreen(), null );

		}
		
		/// <summary>
        /// When the user cancels the main menu, ask if they want to exit the sample.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
			// Help icons are turned off before the confirmation box appears.
			ShowHelpIcons = false;
			const string message =
				"Return to the Dashboard?";

			MessageBoxScreen confirmExit =
				new MessageBoxScreen(message);

			confirmExit.Accepted += ConfirmExitMessageBoxAccepted;

			// Accepting this message box is the only path in this menu that exits the game.
			ScreenManager.AddScreen(confirmExit, null);
        }
        
        void ConfirmExitMessageBoxAccepted( object sender, PlayerIndexEventArgs e )
        {
			// The music is stopped before the game exits.
			AudioManager.StopMusicCue( );

            ScreenManager.Game.Exit();
		}
    }
}
