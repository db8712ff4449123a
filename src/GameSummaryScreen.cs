/*
 * Shows the end-of-game summary as a popup: the run's time, score, highest multiplier and catch
 * counts, read from the static cGamePlay state, next to the ten-row high-score table for the mode
 * passed to the constructor. The constructor fixes that mode and its label. Draw slides the
 * summary with the transition and re-reads the scores every frame. HandleInput sends both select
 * and cancel to OnCancel, which stops the music and loads the main menu. In trial mode the X
 * button opens the marketplace or a sign-in notice instead. Update keeps each signed-in gamer's
 * presence at the menu while this screen has focus.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace CowCatch
{
    internal class GameSummaryScreen : GameScreen
    {
        #region members
        /// <summary>
        /// Chooses both the header label and which of the four HighScores tables Draw lists.
        /// </summary>
        protected eGameType highScoreGameType;
        /// <summary>
        /// Drawn as the large heading that rises upward during transitions.
        /// </summary>
        private string menuTitle;
        /// <summary>
        /// Set once in the constructor. An eGameType value outside the four cases leaves it null,
        /// and the concatenation in Draw then shows only " High Scores".
        /// </summary>
        private string gameTypeText;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public GameSummaryScreen(eGameType gameTypeIn)
        {
            // Flagged as a popup for the base screen handling.
            IsPopup = true;

            menuTitle = "Game Over";
            highScoreGameType = gameTypeIn;

            // Maps each mode to its player-facing name; for example, StandardHardcore becomes
            // "Endurance Hardcore".
            switch (highScoreGameType)
            {
                case eGameType.Standard:
                    gameTypeText = "Endurance";
                    break;
                case eGameType.StandardHardcore:
                    gameTypeText = "Endurance Hardcore";
                    break;
                case eGameType.Timed:
                    gameTypeText = "Time Attack";
                    break;
                case eGameType.TimedHardcore:
                    gameTypeText = "Time Attack Hardcore";
                    break;
            }

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        /// <summary>
        /// Responds to user input, returning to the main menu or opening the marketplace.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            #region menu select or cancel logic
            // Select and cancel lead to the same place: both call OnCancel with the pressing
            // player's index, so either button returns to the main menu.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
            #endregion

            #region game demo xbox live marketplace logic
            // The purchase check is separate from select and cancel, so it runs even in a frame
            // where one of those was pressed. It acts only while the game runs as a trial.
            if (input.IsPurchaseSelect(ControllingPlayer, out playerIndex))
            {
                if (Guide.IsTrialMode)
                {
                    // SignedInGamers gives null for an index with nobody signed in, and that sends
                    // the player to the message box branch below.
                    SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];

                    if (gamer != null && gamer.Privileges.AllowPurchaseContent == true)
                    {
                        try
                        {
                            // Guide calls are skipped while the guide is already open. Any
                            // exception they raise is discarded, so input handling carries on.
                            if (Guide.IsVisible == false)
                            {
                                Guide.ShowMarketplace(playerIndex);
                            }
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            if (Guide.IsVisible == false)
                            {
                                // Help icons are turned off before the notice is pushed on top of
                                // this screen.
                                ShowHelpIcons = false;

                                MessageBoxScreen messageBoxScreen = new MessageBoxScreen("You must be signed in with an Xbox Live enabled profile\n" + " to purchase the full version of this game.");

                                ScreenManager.AddScreen(messageBoxScreen, null);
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
            // Does the same as OnCancel: it stops the music cue and loads a fresh BackgroundScreen
            // and MainMenuScreen through LoadingScreen.
            AudioManager.StopMusicCue();

            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // The music cue is stopped first, then LoadingScreen replaces the screens with a new
            // BackgroundScreen and MainMenuScreen.
            AudioManager.StopMusicCue();

            LoadingScreen.Load(ScreenManager, false, null, new BackgroundScreen(), new MainMenuScreen());
        }

        /// <summary>
        /// Adapter with the event-handler signature; it forwards the event's player index to the
        /// overload above.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #region resume and pause
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Only while this screen has focus is every signed-in gamer's presence set to AtMenu,
            // and this repeats each frame. base.Update runs in every case.
            if (!otherScreenHasFocus)
            {
                foreach (SignedInGamer gamer in Gamer.SignedInGamers)
                {
                    gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
                }
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion

        #region drawing
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;
            SpriteFont titleFont = this.ScreenManager.TitleFont;
            SpriteFont menuFont = this.ScreenManager.Font;
            Vector2 summaryPosition = new Vector2(100, 160);
            Vector2 titlePosition = new Vector2(100, 50);
            Vector2 origin = new Vector2(0, 0);
            // Alpha follows TransitionAlpha, so the title and the high-score header and ranks fade
            // with the transition. The button prompts use plain white and do not fade.
            Color menuColor = new Color(250, 100, 110, (int)TransitionAlpha);
            float scaleFactor = 1f;
            // Dims what lies beneath to three quarters of the current transition alpha.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 3 / 4);

            // Squaring TransitionPosition eases the slide. For example, 0.5 gives d = 0.25: the
            // summary column starts at X 100 - 64 = 36 while transitioning on, or 100 + 128 = 228
            // otherwise, and the title rises 25 to Y 25. At 0 every offset vanishes.
            double d = Math.Pow(TransitionPosition, 2);

            // Every state other than TransitionOn, Active included, uses the rightward 512-pixel
            // offset.
            if (ScreenState == ScreenState.TransitionOn)
            {
                summaryPosition.X -= (float)(d * 256);
            }
            else
            {
                summaryPosition.X += (float)(d * 512);
            }

            spriteBatch.Begin();

            titlePosition.Y -= (float)(d * 100);
            spriteBatch.DrawString(titleFont, menuTitle, titlePosition, menuColor, 0, origin, scaleFactor, SpriteEffects.None, 0);

            // Prompt icons and their labels sit at fixed screen coordinates and do not slide.
            Vector2 aLocation = new Vector2(795, 570);
            Vector2 bLocation = new Vector2(1015, 570);
            Vector2 acceptTextLocation = new Vector2(870, 588);
            Vector2 cancelTextLocation = new Vector2(1090, 588);

            spriteBatch.Draw(ScreenManager.A_Button, aLocation, Color.White);
            spriteBatch.DrawString(menuFont, "Accept", acceptTextLocation, Color.White, 0, origin, 0.9f, SpriteEffects.None, 0);
            spriteBatch.Draw(ScreenManager.B_Button, bLocation, Color.White);
            spriteBatch.DrawString(menuFont, "Cancel", cancelTextLocation, Color.White, 0, origin, 0.9f, SpriteEffects.None, 0);

            #region draw xbox live marketplace text
            // The purchase prompt appears only in trial mode, matching the condition HandleInput
            // checks before it reacts to the X button.
            if (Guide.IsTrialMode == true)
            {
                Vector2 xLocation = new Vector2(100, 570);
                Vector2 purchaseTextLocation = new Vector2(175, 588);

                spriteBatch.Draw(ScreenManager.X_Button, xLocation, Color.White);
                spriteBatch.DrawString(menuFont, "Purchase in Marketplace", purchaseTextLocation, Color.White, 0, origin, 0.9f, SpriteEffects.None, 0);
            }
            #endregion

            // Only the X of summaryPosition is used; each stat line has its own fixed Y, 40 pixels
            // apart. The time shows the TimeSpan Minutes and Seconds components, so 75 seconds
            // gives "1:15" and any whole hours are not shown.
            spriteBatch.DrawString(menuFont, "Total Time: " + String.Format("{0:0}:{1:00}", cGamePlay.Time.Minutes, cGamePlay.Time.Seconds), new Vector2(summaryPosition.X, 150), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(menuFont, "Total Score: " + cGamePlay.Score, new Vector2(summaryPosition.X, 190), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(menuFont, "Highest Score Multiplier: x" + cGamePlay.HighestMultiplier, new Vector2(summaryPosition.X, 230), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(menuFont, "Total Cows Caught: " + cGamePlay.TotalCowsCaught, new Vector2(summaryPosition.X, 270), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.8f, SpriteEffects.None, 0);
            spriteBatch.DrawString(menuFont, "Total Powercows Caught: " + cGamePlay.TotalPowerCowsCaught, new Vector2(summaryPosition.X, 310), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.8f, SpriteEffects.None, 0);

            #region draw high scores
            // A new HighScores is created on every frame. Each of its four lists is indexed 0 to
            // 9, so every list needs at least ten entries.
            HighScores allHighScores = new HighScores();
            spriteBatch.DrawString(menuFont, gameTypeText + " High Scores", new Vector2(610, 150), menuColor, 0, origin, 0.8f, SpriteEffects.None, 0);

            // Keeps the highlight to at most one row. The first row whose score equals the current
            // run's score turns yellow, and later rows with the same score stay white.
            bool isFirstHighScore = false;
            for (int i = 0; i < 10; i++)
            {
                // Rows are 32 pixels apart starting at Y 200, so the tenth sits at Y 488. Rank,
                // name and score go at X 610, 655 and 1020.
                spriteBatch.DrawString(menuFont, (i + 1) + ".", new Vector2(610, 200 + (i * 32)), menuColor, 0, origin, 0.7f, SpriteEffects.None, 0);

                switch (highScoreGameType)
                {
                    case eGameType.Standard:
                        // Highlighted rows use opaque yellow, so unlike the white rows they do not
                        // fade with the transition alpha.
                        if(IsHighScore(allHighScores.Standard[i].Score) && !isFirstHighScore)
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.Standard[i].Player, new Vector2(655, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.Standard[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            isFirstHighScore = true;
                        }
                        else
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.Standard[i].Player, new Vector2(655, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.Standard[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                        }
                        break;
                    // The remaining cases repeat the Standard pattern, each reading its own list.
                    case eGameType.Timed:
                        if (IsHighScore(allHighScores.Timed[i].Score) && !isFirstHighScore)
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.Timed[i].Player, new Vector2(655, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.Timed[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            isFirstHighScore = true;
                        }
                        else
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.Timed[i].Player, new Vector2(655, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.Timed[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                        }
                        break;
                    case eGameType.StandardHardcore:
                        if (IsHighScore(allHighScores.StandardHardcore[i].Score) && !isFirstHighScore)
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.StandardHardcore[i].Player, new Vector2(655, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.StandardHardcore[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            isFirstHighScore = true;
                        }
                        else
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.StandardHardcore[i].Player, new Vector2(655, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.StandardHardcore[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                        }
                        break;
                    case eGameType.TimedHardcore:
                        if (IsHighScore(allHighScores.TimedHardcore[i].Score) && !isFirstHighScore)
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.TimedHardcore[i].Player, new Vector2(655, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.TimedHardcore[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), Color.Yellow, 0, origin, 0.7f, SpriteEffects.None, 0);
                            isFirstHighScore = true;
                        }
                        else
                        {
                            spriteBatch.DrawString(menuFont, allHighScores.TimedHardcore[i].Player, new Vector2(655, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(menuFont, allHighScores.TimedHardcore[i].Score.ToString(), new Vector2(1020, 200 + (i * 32)), new Color(255, 255, 255, (int)this.TransitionAlpha), 0, origin, 0.7f, SpriteEffects.None, 0);
                        }
                        break;
                }
            }
            #endregion

            spriteBatch.End();
        }

        /// <summary>
        /// True when scoreIn equals cGamePlay.Score. Only equality is tested, not rank.
        /// </summary>
        private bool IsHighScore(int scoreIn)
        {
            if(cGamePlay.Score == scoreIn)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
