using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    /// <summary>
    /// One line of text in a menu. The menu screens draw it and raise Selected when the player
    /// chooses it.
    /// </summary>
    class MenuEntry
    {
        #region Fields

        string text;

        /// <summary>
        /// Moves towards 1 while the entry is selected and back to 0 when it is not, so the
        /// highlight fades in and out.
        /// </summary>
        float selectionFade;

        bool isTrialRestricted = false;
        bool checkForTrialMode = true;

        #endregion

        #region Properties

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// The entry belongs to the full version only.
        /// </summary>
        public bool IsTrialRestricted
        {
            get { return isTrialRestricted; }
            set { isTrialRestricted = value; }
        }

        /// <summary>
        /// When false the entry never reads as restricted, whatever IsTrialRestricted says.
        /// </summary>
        public bool CheckForTrialMode
        {
            get { return checkForTrialMode; }
            set { checkForTrialMode = value; }
        }

        /// <summary>
        /// In trial mode a restricted entry that is checked is drawn greyed and marked locked.
        /// </summary>
        public bool IsLocked
        {
            get { return checkForTrialMode && isTrialRestricted && Guide.IsTrialMode; }
        }

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Selected;

        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        #endregion

        #region Initialization

        public MenuEntry(string text)
        {
            this.text = text;
        }

        #endregion

        #region Update and Draw

        public virtual void Update(GameScreen screen, bool isSelected, GameTime gameTime)
        {
            // The highlight takes a quarter of a second to fade fully in or out.
            float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

            if (isSelected)
                selectionFade = Math.Min(selectionFade + fadeSpeed, 1);
            else
                selectionFade = Math.Max(selectionFade - fadeSpeed, 0);
        }

        /// <summary>
        /// Draws the entry in the menu font, yellow and pulsing when selected, fading with the
        /// screen's transition. The caller has begun the sprite batch.
        /// </summary>
        public virtual void Draw(GameScreen screen, Vector2 position, bool isSelected, GameTime gameTime)
        {
            Color color = isSelected ? Color.Yellow : Color.White;
            string drawnText = text;

            if (IsLocked)
            {
                color = Color.Gray;
                drawnText = text + " (Locked)";
            }

            // Colours are premultiplied, so the fade scales every channel.
            color *= screen.TransitionAlpha / 255f;

            double time = gameTime.TotalGameTime.TotalSeconds;
            float pulsate = (float)Math.Sin(time * 6) + 1;
            float scale = 1 + pulsate * 0.05f * selectionFade;

            SpriteFont font = screen.ScreenManager.Font;
            screen.ScreenManager.SpriteBatch.DrawString(font, drawnText, position, color, 0,
                                                        Vector2.Zero, scale, SpriteEffects.None, 0);
        }

        public virtual int GetHeight(GameScreen screen)
        {
            return screen.ScreenManager.Font.LineSpacing;
        }

        #endregion
    }
}
