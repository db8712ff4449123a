/*
 * Queues text for drawing: DrawText records a font, position and string, Draw writes each queued
 * entry in white through the caller's SpriteBatch, and Update empties the queue. Text appears only
 * if Draw runs after its DrawText call and before the next Update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{
    class cSpriteFont
    {

        private class TextData
        {
            public SpriteFont Font;
            public Vector2 Position;
            public string Text;
            public TimeSpan TimeAlive = TimeSpan.Zero;

            public TextData(SpriteFont FontIn, Vector2 PositionIn, string TextIn)
            {
                Font = FontIn;
                Position = PositionIn;
                Text = TextIn;
            }
        }

        /// <summary>
        /// Static, so every caller shares one queue, and an entry stays in it until Update clears
        /// it.
        /// </summary>
        static List<TextData> mText = new List<TextData>();
        static private TimeSpan tTL = new TimeSpan(0, 0, 0, 0, 300);
        static Vector2 velocity = new Vector2(0, -1);

        public static void Update()
        {
            mText.Clear();
        }

        public static void DrawText(SpriteFont FontIn, Vector2 PositionIn, string TextIn)
        {
            mText.Add(new TextData(FontIn, PositionIn, TextIn));
        }

        public static void Draw(SpriteBatch SpriteBatchIn)
        {
            for (int i = 0; i < mText.Count; ++i)
            {
                SpriteBatchIn.DrawString(mText[i].Font, mText[i].Text, mText[i].Position, Color.White);
            }
        }
    }
}
