using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    /// <summary>
    /// Abstract menu for choosing a game type. While active and the Guide is closed, it also warns
    /// when no usable storage device is set.
    /// </summary>
    abstract class GameTypeMenuScreen : GameScreen
    {
        #region Variables

        private List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry;
        string menuTitle;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        /// <summary>
        /// Lets subclasses preset the highlighted entry. The value must lie in 0..Count-1, since
        /// OnSelectEntry indexes the entry list with it directly.
        /// </summary>
        protected int SelectedMenuEntry
        {
            set { selectedEntry = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameTypeMenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // Both transitions take half a second.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Virtual Methods

        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                // Up and down wrap around: up from the first entry goes to the last, and down from
                // the last goes back to the first.
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }
            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
            // accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            PlayerIndex playerIndex;

            // Select wins over cancel when both are pressed in the same frame.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                OnSelectEntry(selectedEntry, playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);

            #region Check to see if the trial is active and show the message
            if (input.IsPurchaseSelect(ControllingPlayer, out playerIndex))
            {
                // If the game is running in trial mode, show the marketplace
                if (Guide.IsTrialMode)
                {
                    // Test that an Xbox LIVE gamer is signed in because ShowMarketplace would
                    // fail anyway if one is not signed in (and testing provides a better user
                    // experience).
                    SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
                    // The marketplace opens only for a signed-in profile allowed to buy content;
                    // any other player gets the sign-in message instead.
                    if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                    {
                        // Do a try/catch here - this is just nice to have anyway, but we don't
                        // want an exception from this API to crash our app
                        try
                        {
                            if (!Guide.IsVisible)
                            {
                                Guide.ShowMarketplace(playerIndex);
                            }
                        }
                        catch { }
                    }
                    else
                    {
                        // We can't show the marketplace to a player who is not an Xbox LIVE player
                        // instead, show a message box explaining they should sign in as an Xbox LIVE
                        // gamer in order to purchase the game
                        try
                        {
                            if (!Guide.IsVisible)
                            {
                                // Help icons are hidden while the message box is up. Update
                                // restores them once this screen has focus again.
                                ShowHelpIcons = false;
                                MessageBoxScreen messageBox = new
                                    MessageBoxScreen("You must be signed in with an Xbox Live enabled profile\n to purchase the full version of this game.");
                                ScreenManager.AddScreen(messageBox, null);
                            }                            
                        }
                        catch { }
                    }
                }
            }
            #endregion
        }
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // This uses selectedEntry; HandleInput passes the same value as entryIndex.
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Draw and Update
         public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // While focused, this screen marks every signed-in gamer as at the menu on each
            // update.
            if (!otherScreenHasFocus)
            {
                ShowHelpIcons = true;
                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
                }
            }
            else
            {
                ShowHelpIcons = false;
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont titleFont = ScreenManager.TitleFont;
            SpriteFont font = ScreenManager.Font;

            Vector2 position = new Vector2(100, 160);

            // draw menu entries
            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting 
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // The offset is the square of TransitionPosition. At 0.5 it is 0.25, which moves the
            // entries 64 px left while transitioning on or 128 px right while transitioning off.
            if (ScreenState == ScreenState.TransitionOn)
            {
                position.X -= transitionOffset * 256;
            }
            else
            {
                position.X += transitionOffset * 512;
            }

            spriteBatch.Begin();

            //Menu Items 
            // Now you can draw menu entries
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry entry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                entry.Draw(this, position, isSelected, gameTime);
                position.Y += entry.GetHeight(this) + 8;
            }
           

            //Title
            Vector2 titlePosition = new Vector2(100, 50);
            Vector2 titleOrigin = new Vector2(0, 0);

            Color titleColor = new Color(250, 100, 110, (int)TransitionAlpha);
            float titleScale = 1.0f;

            titlePosition.Y -= transitionOffset * 100;
            spriteBatch.DrawString(titleFont, menuTitle, titlePosition, titleColor, 0,
                                   titleOrigin, titleScale, SpriteEffects.None, 0);

            //Optional Input Notices
            if (ShowHelpIcons)
            {
                Vector2 aButtonPosition = new Vector2(795, 570);
                Vector2 bButtonPosition = new Vector2(1015, 570);
                Vector2 aButtonTextPosition = new Vector2(870, 588);
                Vector2 bButtonTextPosition = new Vector2(1090, 588);

                spriteBatch.Draw(ScreenManager.A_Button, aButtonPosition, Color.White);
                spriteBatch.DrawString(font, "Accept", aButtonTextPosition, Color.White, 0, titleOrigin, 0.9f, SpriteEffects.None, 0);
                spriteBatch.Draw(ScreenManager.B_Button, bButtonPosition, Color.White);
                spriteBatch.DrawString(font, "Cancel", bButtonTextPosition, Color.White, 0, titleOrigin, 0.9f, SpriteEffects.None, 0);

                // For trial mode, show how to purchase
                if (Guide.IsTrialMode)
                {
                    Vector2 xButtonPosition = new Vector2(100, 570);
                    Vector2 xButtonTextPosition = new Vector2(175, 588);

                    spriteBatch.Draw(ScreenManager.X_Button, xButtonPosition, Color.White);
                    spriteBatch.DrawString(font, "Purchase in Marketplace", xButtonTextPosition, Color.White, 0, titleOrigin, 0.9f, SpriteEffects.None, 0);
                }             
            }

            // Any exception from the warning check is swallowed, so spriteBatch.End below always
            // runs and the next Begin does not fail.
            try
            {
                if (!Guide.IsVisible)
                {
                    // The warning is drawn only while this screen is active and the Guide is
                    // closed.
                    if (IsActive)
                    {
                        // Three cases trigger the warning: a caught storage exception, a
                        // disconnected device, or no device chosen (including a cancelled
                        // selector).
                        if (HighScores.StorageFailure || HighScores.StorageDeviceChanged || HighScores.Device == null)
                        {
                            spriteBatch.DrawString(titleFont, "Storage device is not selected. \nPlease choose a storage device \nfrom the Options menu to save \nhigh scores.", new Vector2(660f, 260f), Color.White, 0.0f, titleOrigin, 0.5f, SpriteEffects.None, 0.0f);
                        }
                    }
                }
            }
            catch
            {
            }
            spriteBatch.End();
        }
        #endregion
    }
}
