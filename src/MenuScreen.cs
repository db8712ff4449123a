using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Subclasses fill this list. OnSelectEntry passes the select on to the entry at
        /// selectedEntry.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        List<MenuEntry> menuEntries = new List<MenuEntry>();


        int selectedEntry = 0;
        string menuTitle;
        /// <summary>
        /// When true, the storage warning shows whenever the screen is active. When false, it waits
        /// until the screen has almost finished sliding in.
        /// </summary>
        protected bool ShowStorageErrorDuringTransition
        {
            get { return showStorageErrorDuringTransitions; }
            set { showStorageErrorDuringTransitions = value; }
        }
        bool showStorageErrorDuringTransitions = true;
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // This screen fades both in and out over half a second.
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                // Up from the first entry wraps to the last. With no entries it stays at -1.
                if (selectedEntry < 0)
                {
                    selectedEntry = menuEntries.Count - 1;
                }
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                // Down from the last entry wraps back to the first.
                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = 0;
                }
            }

            PlayerIndex playerIndex;

            // Hack, just by putting it before accepting / cancel we get the help icons to show up?
            if (input.IsPurchaseSelect(ControllingPlayer, out playerIndex) && Guide.IsTrialMode)
            {
                // The purchase press is handled before select and cancel, and both of those are
                // still checked in the same frame. The profile is null when the pressing pad has
                // no one signed in.
                SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
                if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                {
                    try
                    {
                        // Guide calls throw while the Guide is already open. This check and the
                        // empty catch keep the menu running.
                        if (!Guide.IsVisible)
                        {
                            Guide.ShowMarketplace(playerIndex);
                        }
                    }
                    catch { }
                }
                else //can't purchase
                {
                    try
                    {
                        if (!Guide.IsVisible)
                        {
                            // Icons stay hidden under the message box until Update sees focus
                            // return.
                            ShowHelpIcons = false;
                            MessageBoxScreen cantPurchase = new MessageBoxScreen("You must be signed in with an Xbox Live enabled profile\n" +
                                "         to purchase the full version of this game.");

                            ScreenManager.AddScreen(cantPurchase, null);
                        }
                    }
                    catch { }
                }
            }

            // Select is checked before cancel, and only one of them fires per frame.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Handled by foreach menuEntry in MenuScreens
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Help icons follow focus, and presence is set to MainMenu for every signed-in gamer
            // on each focused frame.
            if (!otherScreenHasFocus)
            {
                ShowHelpIcons = true;
                foreach (SignedInGamer gamerSignedIn in Gamer.SignedInGamers)
                {
                    gamerSignedIn.Presence.PresenceMode = GamerPresenceMode.MainMenu;
                }
            }
            else
            {
                ShowHelpIcons = false;
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Only the active screen highlights an entry.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont titleFont = ScreenManager.TitleFont;
            SpriteFont font = ScreenManager.Font;

            // Position Section
            // Where the position of the menus themselves begin.
            Vector2 position = new Vector2(100f, 160f);
            // Squaring eases the slide. At 0.5 the offset is 0.25, which is 64 px left while
            // arriving and 128 px right while leaving.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
            {
                position.X -= transitionOffset * 256;
            }
            else
            {
                position.X += transitionOffset * 512;
            }
            // Start drawing process!
            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);
                
                // Each entry goes below the previous one, its own height plus 8 px further down.
                position.Y += menuEntry.GetHeight(this) + 8;
            }

            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            Vector2 titlePosition = new Vector2(100f, 50f);
            Vector2 titleOrigin = new Vector2(0, 0);
            Color titleColor = new Color(250, 100, 110, (int)TransitionAlpha);
            float titleScale = 1;
            
            // Where the title should originate from!
            titlePosition.Y -= transitionOffset * 100;

            spriteBatch.DrawString(titleFont, menuTitle, titlePosition, titleColor, 0, titleOrigin, titleScale, SpriteEffects.None, 0);

            if (ShowHelpIcons)
            {
                // Position the help help icons and text.
                Vector2 iconPosition = new Vector2(795f, 570);
                Vector2 iconPosition2 = new Vector2(1015f, 570);

                Vector2 textPosition = new Vector2(870f, 588);
                Vector2 textPosition2 = new Vector2(1090f, 588);

                // Draw A Icon and Accept text.
                spriteBatch.Draw(ScreenManager.A_Button, iconPosition, Color.White);
                spriteBatch.DrawString(font, "Accept", textPosition, Color.White, 0, titleOrigin, .9f, SpriteEffects.None, 0);

                // Draw B Icon and Cancel text.
                spriteBatch.Draw(ScreenManager.B_Button, iconPosition2, Color.White);
                spriteBatch.DrawString(font, "Cancel", textPosition2, Color.White, 0, titleOrigin, .9f, SpriteEffects.None, 0);

                // If in Trial Mode, draw X Icon and Purchase in Marketplace text.
                if (Guide.IsTrialMode)
                {
                    iconPosition = new Vector2(100f, 570f);
                    textPosition = new Vector2(175f, 588);

                    spriteBatch.Draw(ScreenManager.X_Button, iconPosition, Color.White);
                    spriteBatch.DrawString(font, "Purchase in Marketplace", textPosition, Color.White, 0, titleOrigin, .9f, SpriteEffects.None, 0);
                }
            }

            // An exception while reading storage state skips the warning for this frame. End below
            // still runs, so Begin and End stay paired.
            try
            {
                if (!showStorageErrorDuringTransitions)
                {
                    // The warning waits until the transition position is below 0.4, meaning an
                    // offset under 0.16, which is less than about 41 px left of rest.
                    if (!Guide.IsVisible && TransitionPosition < .4 && IsActive && (HighScores.StorageFailure || HighScores.StorageDeviceChanged || HighScores.Device == null))
                    {
                       spriteBatch.DrawString(titleFont, "Storage device is not selected. \nPlease choose a storage device \n" +
                            "from the Options menu to save \nhigh scores.", new Vector2(660, 260), Color.White, 0, titleOrigin, .5f, SpriteEffects.None, 0);
                    }
                }
                else
                {
                    // This path shows the warning even mid-transition, but never while the Guide
                    // is open or the screen is inactive.
                    if (!Guide.IsVisible && IsActive)
                    {
                        // The warning shows if any one of the three storage conditions holds.
                        if (HighScores.StorageFailure || HighScores.StorageDeviceChanged || HighScores.Device == null)
                        {
                            spriteBatch.DrawString(titleFont, "Storage device is not selected. \nPlease choose a storage device \n" +
                                "from the Options menu to save \nhigh scores.", new Vector2(660, 260), Color.White, 0, titleOrigin, .5f, SpriteEffects.None, 0);
                        }
                    }
                }
            }
            catch { }
            spriteBatch.End();
        }


        #endregion
    }
}
