/*
 * Shows the four game modes and starts a gameplay session for the one the player picks. The
 * constructor builds the entries, wires each entry's Selected event to its own handler and, in a
 * trial, marks the restricted entries and preselects Time Attack. A handler either shows a
 * purchase prompt in trial mode, or records the mode, stops the music, sets the player name from
 * the signed-in gamertag and passes a new GameplayScreen to LoadingScreen. Time Attack has no
 * trial check, so it always launches.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace CowCatch
{
    class GameTypeScreen : GameTypeMenuScreen
    {
        #region Fields

        MenuEntry enduranceModeMenuEntry;
        MenuEntry enduranceHCModeMenuEntry;
        MenuEntry timeAttackModeMenuEntry;
        MenuEntry timeAttackHCModeMenuEntry;

        /// <summary>
        /// This field is static, so every instance of the screen shares the last mode chosen. Each
        /// launching handler sets it just before it constructs the GameplayScreen.
        /// </summary>
        static eGameType currentGameType;

        #endregion

        #region Initialization

        public GameTypeScreen()
            : base("Game Type")
        {
            enduranceModeMenuEntry = new MenuEntry("Endurance");
            enduranceHCModeMenuEntry = new MenuEntry("Endurance Hardcore");
            timeAttackModeMenuEntry = new MenuEntry("Time Attack");
            timeAttackHCModeMenuEntry = new MenuEntry("Time Attack Hardcore");
            // Trial state is read here only to set up the entries. The handlers read
            // Guide.IsTrialMode again when an entry is selected, so they follow the trial state at
            // that moment, not the state at construction.
            if (Guide.IsTrialMode)
            {
                enduranceModeMenuEntry.IsTrialRestricted = true;
                enduranceHCModeMenuEntry.IsTrialRestricted = true;
                timeAttackModeMenuEntry.CheckForTrialMode = false;
                timeAttackHCModeMenuEntry.IsTrialRestricted = true;
                // Index 2 is Time Attack, the third entry added below. This puts the cursor on the
                // only mode whose handler launches during a trial.
                this.SelectedMenuEntry = 2;
            }
            enduranceModeMenuEntry.Selected += EnduranceMenuEntrySelected;
            enduranceHCModeMenuEntry.Selected += EnduranceHCMenuEntrySelected;
            timeAttackModeMenuEntry.Selected += TimeAttackMenuEntrySelected;
            timeAttackHCModeMenuEntry.Selected += TimeAttackHCMenuEntrySelected;

            MenuEntries.Add(enduranceModeMenuEntry);
            MenuEntries.Add(enduranceHCModeMenuEntry);
            MenuEntries.Add(timeAttackModeMenuEntry);
            MenuEntries.Add(timeAttackHCModeMenuEntry);
        }

        #endregion

        /// <summary>
        /// Scans the signed-in gamers for the one at playerIndex and returns its gamertag. It
        /// returns null when nobody is signed in at that index, and the callers then use "Player".
        /// </summary>
        private string GetSignedInGamertag(PlayerIndex playerIndex)
        {
            foreach (SignedInGamer gamer in SignedInGamer.SignedInGamers)
            {
                if (gamer.PlayerIndex == playerIndex)
                {
                    return gamer.Gamertag;
                }
            }
            return null;
        }

        #region Handle Input
        void EnduranceMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode == true)
            {
                try
                {
                    // The prompt is added only while the system Guide is closed, so a selection
                    // made with the Guide open does nothing. Any exception thrown in this block is
                    // discarded, and the menu stays as it was.
                    if (Guide.IsVisible == false)
                    {
                        this.ShowHelpIcons = false;
                        MessageBoxScreen restrictedMessage = new MessageBoxScreen("This mode is unlocked in the full version of the game!");
                        restrictedMessage.ShowPurchaseButton = true;
                        this.ScreenManager.AddScreen(restrictedMessage, null);
                    }
                }
                catch { }
            }
            else
            {
                currentGameType = eGameType.Standard;
                AudioManager.StopMusicCue();
                // The gamertag comes from the player index that made the selection. Either that
                // gamertag or the literal "Player" is stored, so this path never leaves
                // cGamePlay.Player null.
                string gamertag = GetSignedInGamertag(e.PlayerIndex);
                if (gamertag != null)
                {
                    cGamePlay.Player = gamertag;
                }
                else
                {
                    cGamePlay.Player = "Player";
                }
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                   new GameplayScreen(currentGameType));
            }
        }

        void EnduranceHCMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode == true)
            {
                try
                {
                    if (Guide.IsVisible == false)
                    {
                        this.ShowHelpIcons = false;
                        MessageBoxScreen restrictedMessage = new MessageBoxScreen("This mode is unlocked in the full version of the game!");
                        restrictedMessage.ShowPurchaseButton = true;
                        this.ScreenManager.AddScreen(restrictedMessage, null);
                    }
                }
                catch { }
            }
            else
            {
                currentGameType = eGameType.StandardHardcore;
                AudioManager.StopMusicCue();
                string gamertag = GetSignedInGamertag(e.PlayerIndex);
                if (gamertag != null)
                {
                    cGamePlay.Player = gamertag;
                }
                else
                {
                    cGamePlay.Player = "Player";
                }
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                   new GameplayScreen(currentGameType));
            }
        }

        /// <summary>
        /// Unlike the other three handlers, this one has no trial check, so in a trial it goes
        /// straight to loading a Timed game.
        /// </summary>
        void TimeAttackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            currentGameType = eGameType.Timed;
            AudioManager.StopMusicCue();
            string gamertag = GetSignedInGamertag(e.PlayerIndex);
            if (gamertag != null)
            {
                cGamePlay.Player = gamertag;
            }
            else
            {
                cGamePlay.Player = "Player";
            }
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                               new GameplayScreen(currentGameType));
        }

        void TimeAttackHCMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode == true)
            {
                try
                {
                    if (Guide.IsVisible == false)
                    {
                        this.ShowHelpIcons = false;
                        // This follows the same prompt flow as the endurance handlers, with
                        // different wording in the message.
                        MessageBoxScreen restrictedMessage = new MessageBoxScreen("Unlock this mode in the full version of the game!");
                        restrictedMessage.ShowPurchaseButton = true;
                        this.ScreenManager.AddScreen(restrictedMessage, null);
                    }
                }
                catch { }
            }
            else
            {
                // Every launching handler runs the same steps and differs only in the eGameType it
                // stores: Standard, StandardHardcore, Timed or TimedHardcore.
                currentGameType = eGameType.TimedHardcore;
                AudioManager.StopMusicCue();
                string gamertag = GetSignedInGamertag(e.PlayerIndex);
                if (gamertag != null)
                {
                    cGamePlay.Player = gamertag;
                }
                else
                {
                    cGamePlay.Player = "Player";
                }
                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex,
                                   new GameplayScreen(currentGameType));
            }
        }
        #endregion
    }
}
