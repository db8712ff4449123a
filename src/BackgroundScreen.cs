/*
 * Draws a background texture stretched over the whole viewport, with a cloud layer on top, and
 * tints both by the screen's transition alpha. Assets come from a ContentManager this screen owns,
 * created in LoadContent and emptied in UnloadContent. The clouds are updated every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    /// <summary>
    /// The background screen sits behind all the other menu screens.
    /// It draws a background image that remains fixed in place regardless
    /// of whatever transitions the screens on top of it may be doing.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        ContentManager content;
        Texture2D backgroundTexture;

        cClouds clouds;

        public BackgroundScreen()
        {
           
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }


        public override void LoadContent()
        {
            // The guard means a second LoadContent reuses the same manager, so UnloadContent still
            // releases everything this screen loaded.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            

            // Load the background texture.
            backgroundTexture = content.Load<Texture2D>("background");
            clouds = new cClouds();
            clouds.LoadContent(content, 3, new Rectangle(0, 0, 1280, 720));
            // Resets the game clock so the time spent loading is not reported to the next Update
            // as one long elapsed frame.
            ScreenManager.Game.ResetElapsedTime();
        }


        public override void UnloadContent()
        {
            content.Unload();
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so the base update treats this screen as
            // uncovered even while menus sit on top of it.
            base.Update(gameTime, otherScreenHasFocus, false);

            clouds.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // The fade goes into all three color channels, so at a TransitionAlpha of 128 the
            // background and clouds draw at about half brightness instead of turning transparent.
            byte fade = TransitionAlpha;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend );
            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color(fade, fade, fade));
            clouds.Draw(spriteBatch, new Color(fade, fade, fade));
            spriteBatch.End();
        }
    }
}
