using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    /// <summary>
    /// The title screen, laid over the main menu: the game's logo and a press-start line. The
    /// first select press sets up the high score tables, loads the saved scores from the storage
    /// device and uncovers the main menu.
    /// </summary>
    class GameStartScreen : GameScreen
    {
        const string pressStartText = "Press Start";

        public GameStartScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Any player may press; the menus below take input from any player as well.
            if (input.IsMenuSelect(null, out playerIndex))
            {
                // The tables get their defaults first, so a missing save leaves those in place.
                HighScores.Init();
                HighScores.Load();

                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Texture2D logo = ScreenManager.LogoImage;
            SpriteFont font = ScreenManager.LogoFont;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            float fade = TransitionAlpha / 255f;

            // The logo sits centred in the upper half, and the press-start line below it pulses.
            Vector2 logoPosition = new Vector2((viewport.Width - logo.Width) / 2, viewport.Height / 4 - logo.Height / 4);

            double time = gameTime.TotalGameTime.TotalSeconds;
            float pulsate = 0.75f + 0.25f * (float)Math.Sin(time * 4);
            Vector2 textSize = font.MeasureString(pressStartText);
            Vector2 textPosition = new Vector2((viewport.Width - textSize.X) / 2, viewport.Height * 3 / 4 - textSize.Y / 2);

            spriteBatch.Begin();
            spriteBatch.Draw(logo, logoPosition, Color.White * fade);
            spriteBatch.DrawString(font, pressStartText, textPosition, Color.White * (fade * pulsate));
            spriteBatch.End();
        }
    }
}
