/*
 * Sets up the game by asking for a 1280x720 windowed back buffer and adding the gamer services and
 * screen manager components. It then queues the background, main menu, game start and logo
 * screens, in that order. When a gamer signs out, cGamePlay.Player goes back to a default name.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace CowCatch
{
    public class CowCatchGame : Game
    {
        GraphicsDeviceManager graphics;

        ScreenManager screenManager;

        public CowCatchGame()
        {
            Content.RootDirectory = "Content";  
          
            graphics = new GraphicsDeviceManager(this);
            // This 1280x720 size matches the area BackgroundScreen passes to its clouds.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.IsFullScreen = false;

            Components.Add(new GamerServicesComponent(this));
           
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Activate the first screens.
            screenManager.AddScreen(new BackgroundScreen(), null);
            screenManager.AddScreen(new MainMenuScreen(), null);
            screenManager.AddScreen(new GameStartScreen(), null);
            screenManager.AddScreen(new LogoScreen(), null);
        }

        void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
           
          
        }

        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {

            cGamePlay.Player = "Player";
            
        }
        protected override void Draw(GameTime gameTime)
        {
            // Clears to black before base.Draw runs the components, including the screen manager,
            // so any area that no screen draws over stays black.
            graphics.GraphicsDevice.Clear(Color.Black);
            base.Draw(gameTime);
        }
    }
}
