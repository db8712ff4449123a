/*
 * Keeps a static list of short-lived text labels that drift upward. DrawText only adds a label to
 * the list. Update drops labels older than half a second, then ages the rest and lifts them. Draw
 * writes every label still in the list through the sprite batch it is given.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{
    class cSpriteFontFloating
    {
        class TextData
        {
            public SpriteFont Font;
            public Vector2 Position;
            public string Text;
            
            public TimeSpan TimeAlive = TimeSpan.Zero;
            public Color Color;

            public TextData(SpriteFont FontIn, Vector2 PositionIn, string TextIn, Color ColorIn)
            {
                Font = FontIn;
                Position = PositionIn;
                Text = TextIn;
                Color = ColorIn;
            }
        }

        static List<TextData> mText = new List<TextData>();
        static TimeSpan tTL = new TimeSpan(0,0,0,0,500);
        static Vector2 velocity = new Vector2(0,-2);
        
        public static void Update(GameTime gameTime)
        {
            // RemoveAt shifts the later items down, so i is stepped back to check the item that
            // moved into slot i.
            for (int i = 0; i < mText.Count; i++)
            { if (mText[i].TimeAlive > tTL)
            {
             
                mText.RemoveAt(i);
                i--;
                }
            }

            for (int i = 0; i < mText.Count; i++)
            {
                mText[i].TimeAlive += gameTime.ElapsedGameTime;
                // Labels move 2 pixels per Update, not scaled by time. At about 16.7 ms per
                // update, a label passes 500 ms after 31 updates and is removed on the 32nd, so it
                // rises 62 pixels in all.
                mText[i].Position.Y += velocity.Y;
            }


        }

        public static void Clear()
        {
            mText.Clear();
        }

        public static void DrawText(SpriteFont FontIn, Vector2 PositionIn, string TextIn, Color ColorIn)
        {
            mText.Add(new TextData(FontIn, PositionIn, TextIn, ColorIn));
        }

        public static void Draw(SpriteBatch SpriteBatchIn)
        {
            for (int i = 0; i < mText.Count; i++)
            { 
                SpriteBatchIn.DrawString(mText[i].Font, mText[i].Text, mText[i].Position, mText[i].Color);
            }
        }
    }
}
