using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    /// <summary>
    /// The How to Play panel. It takes input like its twin, the credits screen: Accept or Cancel
    /// closes it, and X offers the full version in trial mode. Only the panel's text differs.
    /// </summary>
    abstract class InstructionsMenuScreen : CreditsMenuScreen
    {
        string menuTitle;

        /// <summary>
        /// The rules as cGamePlay, cCows and cCatcher play them.
        /// </summary>
        const string instructions =
            "Move the catcher with Left and Right, the d-pad or the left stick.\n" +
            "Catch the cows that the UFO drops: each catch scores 1000 x the multiplier.\n" +
            "A coloured power cow raises the multiplier by one.\n" +
            "A cow that reaches the ground is a miss, and sets the multiplier back to 1.\n" +
            "\n" +
            "Endurance ends after 3 misses, Endurance Hardcore after 1.\n" +
            "Time Attack and Time Attack Hardcore end after 2 minutes.\n" +
            "\n" +
            "Press Start or Escape to pause.";

        public InstructionsMenuScreen(string menuTitle)
            : base(menuTitle)
        {
            this.menuTitle = menuTitle;
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont titleFont = ScreenManager.TitleFont;
            SpriteFont font = ScreenManager.Font;
            Vector2 origin = new Vector2(0, 0);
            Color color = Color.White * (TransitionAlpha / 255f);

            // The title slides in from above, as on the other menus.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);
            Vector2 titlePosition = new Vector2(100f, 50f - transitionOffset * 100);
            Color titleColor = new Color(250, 100, 110, (int)TransitionAlpha);

            spriteBatch.Begin();

            spriteBatch.DrawString(titleFont, menuTitle, titlePosition, titleColor, 0, origin, 1, SpriteEffects.None, 0);

            if (ShowHelpIcons)
            {
                spriteBatch.Draw(ScreenManager.A_Button, new Vector2(795f, 570), Color.White);
                spriteBatch.DrawString(font, "Accept", new Vector2(870f, 588), Color.White, 0, origin, .9f, SpriteEffects.None, 0);

                spriteBatch.Draw(ScreenManager.B_Button, new Vector2(1015f, 570), Color.White);
                spriteBatch.DrawString(font, "Cancel", new Vector2(1090f, 588), Color.White, 0, origin, .9f, SpriteEffects.None, 0);

                if (Guide.IsTrialMode)
                {
                    spriteBatch.Draw(ScreenManager.X_Button, new Vector2(100f, 570f), Color.White);
                    spriteBatch.DrawString(font, "Purchase in Marketplace", new Vector2(175f, 588), Color.White, 0, origin, .9f, SpriteEffects.None, 0);
                }
            }

            // The same band as the credits panel, with the instructions on it.
            Rectangle panel = new Rectangle(0, 140, ScreenManager.GraphicsDevice.Viewport.Width, 380);
            spriteBatch.Draw(ScreenManager.BlankTexture, panel, new Color(40, 40, 40, 175));

            spriteBatch.DrawString(ScreenManager.InstructionsFont, instructions, new Vector2(100f, 165f), color);

            spriteBatch.End();
        }
    }
}
