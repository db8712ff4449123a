using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace CowCatch
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        string message;
        /// <summary>
        /// When true, Draw darkens whatever screens lie beneath this popup.
        /// </summary>
        bool fadeBackground;
        bool showPurchaseButton;
        Texture2D gradientTexture;

        #endregion

        #region Events

        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;
        /// <summary>
        /// When true, Draw shows the X "Purchase" prompt in place of the A "Accept" prompt. The X
        /// press only acts while the game runs in trial mode.
        /// </summary>
        public bool ShowPurchaseButton
        {
            get { return showPurchaseButton; }
            set { showPurchaseButton = value; }
        }

        #endregion

        #region Initialization
        /// <summary>
        /// Constructor darkens the screens beneath the popup by default.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, true)
        {            
        }

        /// <summary>
        /// Constructor lets the caller specify whether to darken the screens
        /// beneath the popup.
        /// </summary>
        public MessageBoxScreen(string message, bool fadeBackgroundIn)
        {
            fadeBackground = fadeBackgroundIn;
            this.message = message;

            // The popup fades in and out over 0.2 seconds each way.
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MessageBoxScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            gradientTexture = content.Load<Texture2D>("blank");
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // We pass in our ControllingPlayer, which may either be null (to
            // accept input from any player) or a specific index. If we pass a null
            // controlling player, the InputState helper returns to us which player
            // actually provided the input. We pass that through to our Accepted and
            // Cancelled events, so they can tell which player triggered them.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Raise the accepted event, then exit the message box.
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                // Handlers run before the screen starts to exit, so they can still read its state
                // or add screens of their own.
                ExitScreen();
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Raise the cancelled event, then exit the message box.
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }

            // This is a separate check, not part of the accept/cancel chain, so it is tested on
            // every frame whatever else was pressed. It needs both the purchase flag and trial
            // mode.
            if (input.IsPurchaseSelect(ControllingPlayer, out playerIndex) && showPurchaseButton && Guide.IsTrialMode)
            {
                // The collection returns null when no gamer is signed in on that pad. That case
                // falls to the notice below.
                SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
                if (gamer != null && gamer.Privileges.AllowPurchaseContent)
                {
                    try
                    {
                        // Guide.ShowMarketplace throws if the Guide is already open. The empty
                        // catch keeps any failure from ending the game.
                        if (!Guide.IsVisible)
                        {
                            Guide.ShowMarketplace(playerIndex);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        if (!Guide.IsVisible)
                        {
                            // Without a signed-in profile that may buy content, another message
                            // box is stacked on top of this one instead.
                            this.ShowHelpIcons = false;
                            MessageBoxScreen paymentMessageBoxScreen = new MessageBoxScreen("You must be signed in with an Xbox Live enabled profile\n         to purchase the full version of this game.");
							// A null controlling player lets any pad dismiss the notice.
							this.ScreenManager.AddScreen(paymentMessageBoxScreen, null);
                        }
                    }
                    catch 
                    { 
                    }
                }
            }
        }

        #endregion

        #region Draw


        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Darkens the screens below at one third of the transition alpha.
            if (fadeBackground)
            {
                // Darken down any other screens that were drawn beneath the popup.
                this.ScreenManager.FadeBackBufferToBlack(TransitionAlpha / 3);
            }

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Text is centred in the upper two-thirds of the screen. For example, a 1280x720
            // viewport gives a 1280x480 area, and a 400x40 message lands at (440, 220).
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height * 2 / 3);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself.
            const int hPad = 128;
            const int vPad = 64;

            // The box extends 128 px on each side and 64 px above the text, but 192 px below it.
            // That leaves room for the button prompts. With the example above it is (312, 156,
            // 656, 296).
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - hPad,
                                                          (int)textPosition.Y - vPad,
                                                          (int)textSize.X + hPad * 2,
                                                          (int)textSize.Y + vPad * 4);

            // Fade the popup alpha during transitions.
            Color color = new Color(10, 10, 10, 170);
            // Only the text fades with the transition. The box keeps a fixed alpha of 170.
            Color textColor = new Color(255, 255, 255, (int)TransitionAlpha);

            spriteBatch.Begin();

            spriteBatch.Draw(gradientTexture, backgroundRectangle, color);
            spriteBatch.DrawString(font, message, textPosition, textColor);

            // These are absolute pixel positions, independent of the viewport and message size. X
            // shares A's spot because only one of the two is drawn.
            Vector2 aButtonPos = new Vector2(480, 280);
            Vector2 bButtonPos = new Vector2(710, 280);
            Vector2 xButtonPos = new Vector2(480, 280);
            Vector2 aButtonTextPos = new Vector2(461, 345);
            Vector2 bButtonTextPos = new Vector2(694, 345);
            Vector2 xButtonTextPos = new Vector2(441, 345);

            if (showPurchaseButton)
            {
                spriteBatch.Draw(this.ScreenManager.X_Button, xButtonPos, Color.White);
                spriteBatch.DrawString(font, "Purchase", xButtonTextPos, Color.White, 0.0f, new Vector2(0, 0), 0.9f, SpriteEffects.None, 0.0f);
            }
            else
            {
                spriteBatch.Draw(this.ScreenManager.A_Button, aButtonPos, Color.White);
                spriteBatch.DrawString(font, "Accept", aButtonTextPos, Color.White, 0.0f, new Vector2(0, 0), 0.9f, SpriteEffects.None, 0.0f);
            }

            spriteBatch.Draw(this.ScreenManager.B_Button, bButtonPos, Color.White);
            
            spriteBatch.DrawString(font, "Cancel", bButtonTextPos, Color.White, 0.0f, new Vector2(0, 0), 0.9f, SpriteEffects.None, 0.0f);
            
            spriteBatch.End();
        }


        #endregion
    }
}
