/*
 * Shows a two-line text logo on a black screen for a fixed time and then asks to exit. Update adds
 * up elapsed seconds in timer and calls ExitScreen once the total reaches timeOnScreen. Draw fades
 * the text in through TransitionAlpha. While no other screen has focus, every signed-in gamer's
 * presence is set to at-menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
namespace CowCatch
{
    class LogoScreen : GameScreen
    {

        /// <summary>
        /// This is the number of seconds of game time, counted from the first Update, before the
        /// screen begins to leave.
        /// </summary>
        const float timeOnScreen = 3.2f;
        Texture2D  texture;

        SpriteFont font;
        float timer;
           public LogoScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.1); 
        }
           public override void LoadContent()
           {
              
               // Loads through the game's shared ContentManager rather than through a manager
               // owned by the screen, as BackgroundScreen does.
               ContentManager content = ScreenManager.Game.Content; 


               font = content.Load<SpriteFont>("lslogo");
               texture = content.Load<Texture2D>("blank");
               IsPopup = false;
               
           }
           public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
           {
               if (!otherScreenHasFocus)
               {
                   foreach (SignedInGamer signedInGamer in Gamer.SignedInGamers)
                   {
                       signedInGamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
                   }
               }
               timer += (float)gameTime.ElapsedGameTime.TotalSeconds;

               if (timer >= timeOnScreen)
               {
                   ExitScreen();

               }

               base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

               
           }
           public override void Draw(GameTime gameTime)
           {
               SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

               // Clearing to black hides whatever was drawn earlier in the same frame behind this
               // screen.
               ScreenManager.GraphicsDevice.Clear(Color.Black);
              
               Color color = new Color( 255,255,255,(int)TransitionAlpha);
               spriteBatch.Begin();
               Vector2 position; 
               position = new Vector2(ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Center.X, ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Center.Y);
               // Both strings are placed at the center of the title-safe area, and each is shifted
               // by its own origin. The second line is drawn at 0.4 scale, and its origin is
               // scaled along with it.
               spriteBatch.DrawString(font, "Melratia Studios", position , color, 0f,new Vector2(285,100),1f,SpriteEffects.None, 0);
               spriteBatch.DrawString(font, "P R E S E N T S", position, color, 0f, new Vector2(262, 45), .4f, SpriteEffects.None, 0);
           
              spriteBatch.End();
            
           }
    }
}
