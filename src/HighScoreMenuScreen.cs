/*
 * Shows a slide-in menu beside a shaded panel that lists the ten entries of one high-score table.
 * Subclasses fill MenuEntries and set highScoreGameType. HandleInput moves selectedEntry with
 * wrap-around, passes accept to the selected entry and cancel to ExitScreen, and handles the
 * purchase button in trial mode. Update and Draw both decide each entry's highlight from IsActive
 * and selectedEntry. Draw reads the shared static tables through a new HighScores instance every
 * frame, so scores saved or loaded elsewhere appear at once; the panel heading comes from
 * currentMenuEntryText, which OnSelectEntry replaces with the chosen entry's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace CowCatch
{
    /// <summary>
    /// Abstract, so it is shown through subclasses that add the entries and choose
    /// highScoreGameType.
    /// </summary>
    abstract class HighScoreMenuScreen : GameScreen
    {
        #region Variables

        private List<MenuEntry> menuEntries = new List<MenuEntry>();
        int selectedEntry;
        string menuTitle;
        /// <summary>
        /// Picks which of the four tables Draw lists; a value outside the four switch cases leaves
        /// only the rank numbers drawn.
        /// </summary>
        protected eGameType highScoreGameType;

        /// <summary>
        /// Heading prefix for the score panel; Draw appends " High Scores" to it.
        /// </summary>
        string currentMenuEntryText;

        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }
        #endregion

        #region Constructors
        public HighScoreMenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            // selectedEntry is still 0 when the constructor runs, so the heading starts as
            // Endurance.
            switch (selectedEntry)
            {
                case 0:
                    currentMenuEntryText = "Endurance";
                    break;
                case 1:
                    currentMenuEntryText = "Endurance Hardcore";
                    break;
                case 2:
                    currentMenuEntryText = "Time Attack";
                    break;
                case 3:
                    currentMenuEntryText = "Time Attack Hardcore";
                    break;
            }

            TransitionOnTime = TimeSpan.FromSeconds(.5);
            // Closing takes 0.3 seconds, shorter than the 0.5-second opening.
            TransitionOffTime = TimeSpan.FromSeconds(.3);
        }

        #endregion

        #region Virtual Methods

        public override void HandleInput(InputState input)
        {
            // Move to the previous menu entry?
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                // Wraps to the last entry: with four entries, moving up from 0 lands on 3.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }
            // Move to the next menu entry?
            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;
                // Wraps back to the top, so moving down from the last entry selects index 0.
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }
            // accept or cancel the menu? We pass in our ControllingPlayer, which may
            // either be null (to accept input from any player) or a specific index.
            // If we pass a null controlling player, the InputState helper returns to
            // us which player actually provided the input. We pass that through to
            // OnSelectEntry and OnCancel, so they can tell which player triggered them.
            PlayerIndex playerIndex;

            // Accept is tested first, so a frame that reports both accept and cancel only selects.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                OnSelectEntry(selectedEntry, playerIndex);
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                OnCancel(playerIndex);

            #region Check to see if the trial is active and show the message
            // Tested separately from accept and cancel, so the purchase button is handled even in
            // a frame where one of those also fired.
            if (input.IsPurchaseSelect(ControllingPlayer, out playerIndex))
            {
                // If the game is running in trial mode, show the marketplace
                if (Guide.IsTrialMode)
                {
                    // Test that an Xbox LIVE gamer is signed in because ShowMarketplace would
                    // fail anyway if one is not signed in (and testing provides a better user
                    // experience).
                    SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
                    // A null gamer means nobody is signed in on that controller; a signed-in gamer
                    // without purchase rights gets the same message box.
                    if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                    {
                        // Do a try/catch here - this is just nice to have anyway, but we don't
                        // want an exception from this API to crash our app
                        try
                        {
                            // Exceptions from the Guide are swallowed here, so a failed
                            // marketplace call leaves the menu running.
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
                                // Hides the button hints behind the message box; Update turns them
                                // back on once this screen has focus again.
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
        /// <summary>
        /// Acts on the entry at selectedEntry, then keeps that entry's text as the panel heading
        /// unless it is Back, so choosing Back leaves the last table's heading in place.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            if (menuEntries[selectedEntry].Text != "Back")
                currentMenuEntryText = menuEntries[selectedEntry].Text;
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Has the event-handler signature, so it can be attached to an event carrying
        /// PlayerIndexEventArgs; it passes the player index on to the virtual OnCancel.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Draw and Update
         public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // While this screen has focus, every signed-in gamer's presence is set to AtMenu on
            // each update and the hints are shown; otherwise the hints are hidden.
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
            // The base update runs before the entries are updated, so they see this frame's
            // transition state.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // An entry is highlighted only while IsActive is true, so no entry is highlighted
                // while another screen covers this one.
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

            // The offset squares TransitionPosition; at 0.5 it is 0.25, which moves the entries 64
            // pixels left while opening or 128 pixels right while closing.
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
                // Entries stack downward from y 160 with 8 pixels between them.
                position.Y += entry.GetHeight(this) + 8;
            }
           

            //Title
            Vector2 titlePosition = new Vector2(100, 50);
            Vector2 titleOrigin = new Vector2(0, 0);

            // Title alpha follows TransitionAlpha, so the title fades with the transition; the
            // player names and scores are drawn in this same colour.
            Color titleColor = new Color(250, 100, 110, (int)TransitionAlpha);
            float titleScale = 1.0f;

            // The title slides up by 100 times the offset; at an offset of 0.25 that is 25 pixels.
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

            //High Scores
            HighScores tempScore = new HighScores();
            // The panel starts at x 580, 480 pixels right of the menu column, and y 135; it is 380
            // pixels tall, ending at 515, below the last row at 473, and as wide as the viewport,
            // so it runs past the right edge.
            Rectangle rectangle = new Rectangle(100 + 480, 160 - 25, ScreenManager.GraphicsDevice.Viewport.Width, 380);
            // Dark grey with alpha 175, so the background shows through the panel.
            Color color = new Color(40, 40, 40, 175);
            spriteBatch.Draw(ScreenManager.BlankTexture, rectangle, color);

            // The heading sits at (600, 145), 10 pixels inside the panel's top-left corner.
            spriteBatch.DrawString(font, currentMenuEntryText + " High Scores", new Vector2(100 + 500, 160 - 15), new Color(255, 255, 255, (int)TransitionAlpha), 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
            // Always ten rows, matching the fixed size of each table; row x sits at y 185 + 32x.
            for (int x = 0; x < 10; ++x)
            {
                // Rank numbers are drawn for every row whatever the game type.
                spriteBatch.DrawString(font, (x + 1) + ".", new Vector2(100 + 500, 160 + 25 + (x * 32)), new Color(255, 255, 255, (int)TransitionAlpha), 0, titleOrigin, 0.7f, SpriteEffects.None, 0);

                // Names are drawn at x 645 and scores at x 1010, on the same row as the rank.
                switch (highScoreGameType)
                {
                    case eGameType.Standard:
                        spriteBatch.DrawString(font, tempScore.Standard[x].Player, new Vector2(100 + 545, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(font, tempScore.Standard[x].Score.ToString(), new Vector2(100 + 910, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        break;
                    case eGameType.Timed:
                        spriteBatch.DrawString(font, tempScore.Timed[x].Player, new Vector2(100 + 545, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(font, tempScore.Timed[x].Score.ToString(), new Vector2(100 + 910, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        break;
                    case eGameType.StandardHardcore:
                        spriteBatch.DrawString(font, tempScore.StandardHardcore[x].Player, new Vector2(100 + 545, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(font, tempScore.StandardHardcore[x].Score.ToString(), new Vector2(100 + 910, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        break;
                    case eGameType.TimedHardcore:
                        spriteBatch.DrawString(font, tempScore.TimedHardcore[x].Player, new Vector2(100 + 545, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        spriteBatch.DrawString(font, tempScore.TimedHardcore[x].Score.ToString(), new Vector2(100 + 910, 160 + 25 + (x * 32)), titleColor, 0, titleOrigin, 0.7f, SpriteEffects.None, 0);
                        break;
                }
            }
            spriteBatch.End();
        }
        #endregion
    }
}
