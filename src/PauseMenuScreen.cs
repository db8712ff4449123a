using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen()
            : base("Paused")
        {
            // Marked as a popup, and Draw dims whatever lies beneath it.
            IsPopup = true;
            // Clears any pending floating score text when pausing.
            cSpriteFontFloating.Clear();

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry("Resume Game");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game");

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            // Resume uses the inherited cancel path, while quit asks for confirmation first.
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            // Set values
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            // The pause menu closes faster than the 0.5 s MenuScreen default.
            TransitionOffTime = TimeSpan.FromSeconds(.15);

            foreach (SignedInGamer gamerSignedIn in Gamer.SignedInGamers)
            {
                // Set once at construction. MenuScreen.Update then sets MainMenu on each frame
                // this screen has focus.
                gamerSignedIn.Presence.PresenceMode = GamerPresenceMode.InMenu;
            }
        }


        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ShowHelpIcons = false;
            // A confirmation box must be accepted before quitting goes ahead.
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(" Return to main menu? ", false);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, null);
        }


        /// <summary>
        /// Event handler for when the user selects ok on the "confirm end game" message box.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The music stops before the main menu loads.
            AudioManager.StopMusicCue();
            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(),
                                                           new MainMenuScreen());
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the pause menu, darkening the screens beneath it first.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // The backdrop is faded first so the menu draws over it. Full alpha 255 becomes 170
            // after integer division.
            base.Draw(gameTime);
        }


        #endregion
    }
}
