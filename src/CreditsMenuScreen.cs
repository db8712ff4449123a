/*
 * Draws a menu screen that, besides its list of entries, paints a fixed credits panel: a
 * translucent backdrop band with four role headings and their names, plus a title and button help
 * icons. HandleInput moves a wrapping selection index over the entries and exits on select or
 * cancel. In trial mode it also opens the marketplace or a message box. Update marks which entry
 * is selected and sets gamer presence, and Draw lays everything out inside one SpriteBatch
 * Begin/End pair. ShowHelpIcons is shared state: Update sets it from focus each frame, HandleInput
 * clears it when it pushes the message box, and Draw reads it.
 */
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
    abstract class CreditsMenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Exposes the same list the update and draw loops walk, so entries that derived screens
        /// add here are the ones shown and selected.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        List<MenuEntry> menuEntries = new List<MenuEntry>();

        /// <summary>
        /// Index into menuEntries that the wrap logic keeps in 0..Count-1 while the list has
        /// entries; with no entries, pressing up leaves it at -1 and no entry counts as selected.
        /// </summary>
        int selectedEntry = 0;
        string menuTitle;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public CreditsMenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // The screen slides in over half a second but leaves in 0.2 seconds.
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.2);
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

                // Wraps to the last entry: with 3 entries, up from 0 gives -1, then 2.
                if (selectedEntry < 0)
                {
                    selectedEntry = menuEntries.Count - 1;
                }
            }

            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                // Wraps to the top: with 3 entries, down from 2 gives 3, then 0.
                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = 0;
                }
            }

            PlayerIndex playerIndex;

            // Select is tested first, so if select and cancel both register in one frame only the
            // select handler runs.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }

            // Tested separately from select and cancel, so a purchase press can be handled in the
            // same frame; outside trial mode the button does nothing.
            if (input.IsPurchaseSelect(ControllingPlayer, out playerIndex) && Guide.IsTrialMode)
            {
                // Looks up the profile of the controller that pressed the button; the null test
                // covers a controller with no signed-in profile.
                SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
                if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                {
                    try
                    {
                        // The guide call is only made while the guide is hidden, and any exception
                        // it raises is swallowed so input handling goes on.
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
                            // Hides the help icons while the message box is on top; Update turns
                            // them back on once this screen regains focus.
                            ShowHelpIcons = false;
                            MessageBoxScreen cantPurchase = new MessageBoxScreen("You must be signed in with an Xbox Live enabled profile\n " +
                                "to purchase the full version of this game.");

                            ScreenManager.AddScreen(cantPurchase, null);
                        }
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // The base behaviour ignores the index and simply closes the screen, so derived
            // screens must override this to act on a chosen entry.
            ExitScreen();
        }


        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // Cancel also closes the screen, so here select and cancel end the same way unless
            // overridden.
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            // Matches the Selected event signature so an entry can be wired straight to cancel.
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
            // Help icons and the main-menu presence mode follow focus and are recomputed every
            // frame.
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
                // An entry is only drawn as selected while this screen is active, so a covered
                // menu shows no highlight.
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
            // Alpha follows TransitionAlpha, so the credits text fades in and out with the screen.
            Color color = new Color(255, 255, 255, (int)TransitionAlpha);
            Vector2 origin = new Vector2(0, 0);

            // Position Section
            // Where the position of the menus themselves begin.
            Vector2 position = new Vector2(100f, 160f);
            // Squaring eases the slide: TransitionPosition 0.5 gives an offset of 0.25.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            if (ScreenState == ScreenState.TransitionOn)
			{
				// Entering shifts left by up to 256 px (0.25 * 256 = 64 px at the midpoint);
				// leaving shifts right by up to 512 px.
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
                
                // Stacks entries with 8 px of spacing: a 30 px entry at y 160 puts the next one at
                // y 198.
                position.Y += menuEntry.GetHeight(this) + 8;
            }

            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            Vector2 titlePosition = new Vector2(100f, 50f);
            Vector2 titleOrigin = new Vector2(0, 0);
            Color titleColor = new Color(250, 100, 110, (int)TransitionAlpha);
            float titleScale = 1;

			// The title rises by up to 100 px during a transition, so at TransitionPosition 1 it
			// sits at y -50, off the top edge.
			titlePosition.Y -= transitionOffset * 100;

			spriteBatch.DrawString(titleFont, menuTitle, titlePosition, titleColor, 0, titleOrigin, titleScale, SpriteEffects.None, 0);

            // Help icons use fixed pixel coordinates; each label sits 75 px right of and 18 px
            // below its icon.
            Vector2 iconPosition = new Vector2(795f, 570);
            Vector2 iconPosition2 = new Vector2(1015f, 570);

            Vector2 textPosition = new Vector2(870f, 588);
            Vector2 textPosition2 = new Vector2(1090f, 588);

            if (ShowHelpIcons)
            {    
                // Draw Icon List
                spriteBatch.Draw(ScreenManager.A_Button, iconPosition, Color.White);
                spriteBatch.DrawString(font, "Accept", textPosition, Color.White, 0, titleOrigin, .9f, SpriteEffects.None, 0);

                spriteBatch.Draw(ScreenManager.B_Button, iconPosition2, Color.White);
                spriteBatch.DrawString(font, "Cancel", textPosition2, Color.White, 0, titleOrigin, .9f, SpriteEffects.None, 0);

                // Only in trial mode, the purchase prompt is drawn at the bottom left, reusing the
                // first icon and text variables.
                if (Guide.IsTrialMode)
                {
                    iconPosition = new Vector2(100f, 570f);
                    textPosition = new Vector2(175f, 588);

                    spriteBatch.Draw(ScreenManager.X_Button, iconPosition, Color.White);
                    spriteBatch.DrawString(font, "Purchase in Marketplace", textPosition, Color.White, 0, titleOrigin, .9f, SpriteEffects.None, 0);
                }
            }

            // The band spans the full viewport width from y 140 to y 520. With the default Begin,
            // sprites are drawn in call order, so it covers what was drawn earlier in that range
            // and lies under the credit text drawn next.
            Rectangle backdrop = new Rectangle(0, 140, ScreenManager.GraphicsDevice.Viewport.Width, 380);
            Color backdropColor = new Color(40, 40, 40, 175);

            spriteBatch.Draw(ScreenManager.BlankTexture, backdrop, backdropColor);

            // CREDITS SECTION - Creators
            string creator1 = "Alex Doe\nSam Roe";
            // Each heading sits 35 px above its names. The first block is given 110 px because its
            // names span two lines; the others are 80 px apart.
            Vector2 headingPosition1 = new Vector2(100f, 160f);
            Vector2 creatorPosition1 = new Vector2(100f, 195f);
            string creator2 = "Chris Poe";
            Vector2 headingPosition2 = new Vector2(100f, 270f);
            Vector2 creatorPosition2 = new Vector2(100f, 305f);
            string creator3 = "Dana Moe";
            Vector2 headingPosition3 = new Vector2(100f, 350f);
            Vector2 creatorPosition3 = new Vector2(100f, 385f);
            string creator4 = "Lee Coe";
            Vector2 headingPosition4 = new Vector2(100f, 430f);
            Vector2 creatorPosition4 = new Vector2(100f, 465f);

            // Generic Message
            string message = "";
            // Placed below the backdrop band and drawn at half scale.
            Vector2 messagePosition = new Vector2(100f, 600f);

            // Headings are drawn at 0.8 scale and names at 0.7, all in the fading color.
            spriteBatch.DrawString(font, "DESIGN & PROGRAMMING", headingPosition1, color, 0, origin, .8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, creator1, creatorPosition1, color, 0, origin, .7f, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "PRODUCTION", headingPosition2, color, 0, origin, .8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, creator2, creatorPosition2, color, 0, origin, .7f, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "MEDIA ARTIST", headingPosition3, color, 0, origin, .8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, creator3, creatorPosition3, color, 0, origin, .7f, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, "ADDITIONAL GRAPHICS", headingPosition4, color, 0, origin, .8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, creator4, creatorPosition4, color, 0, origin, .7f, SpriteEffects.None, 0);

            spriteBatch.DrawString(font, message, messagePosition, color, 0, origin, .5f, SpriteEffects.None, 0);

            // Ends the single batch opened before the menu entries, flushing every sprite and
            // string queued in Draw.
            spriteBatch.End();
        }


        #endregion
    }
}
