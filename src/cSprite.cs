/*
 * Holds the state of one drawable sprite in public fields that other classes set directly.
 * LoadContent loads a texture and sizes the sprite to match it. Both Draw overloads stretch the
 * texture into the rectangle at Position with Size, truncating both to whole pixels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace CowCatch
{
    class cSprite
    {   
       
        
        public Texture2D SpriteTexture;
        public Rectangle AllowedArea;
        public Vector2 Position = new Vector2(0,0);
        public Vector2 Velocity = new Vector2(0,0);
        public Vector2 Size;
        public int Direction = 1;
        public int RotationDirection = 1;
        public float Rotation;
        public float RotationAddition;

        public Vector2 Origin = new Vector2(0, 0);
        public SpriteEffects Effects;


        public int PowerUp;

        public void LoadContent(ContentManager ContentManagerIn, string NameIn)
        {
            SpriteTexture =  ContentManagerIn.Load<Texture2D>(NameIn);
            Size = new Vector2(SpriteTexture.Width, SpriteTexture.Height);
        }
        public void Draw(SpriteBatch SpriteBatchIn)
        {
            // A PowerUp of 0 draws untinted, and any other value takes its tint from
            // cUtility.GetColor. Rotation turns the sprite about Origin, which is given in texture
            // pixels.
            if (PowerUp == 0)
            SpriteBatchIn.Draw(SpriteTexture, new Rectangle((int)Position.X,(int)Position.Y,(int)Size.X,(int)Size.Y),null, Color.White, Rotation, Origin, Effects,0);

            else 
            SpriteBatchIn.Draw(SpriteTexture, new Rectangle((int)Position.X, (int)Position.Y, (int)Size.X, (int)Size.Y), null, cUtility.GetColor(PowerUp), Rotation, Origin, Effects, 0);
        }

        public void Draw(SpriteBatch SpriteBatchIn, Color ColorIn)
        {
            // This overload ignores Rotation, Origin and Effects and tints with the color the
            // caller passes.
            SpriteBatchIn.Draw(SpriteTexture, new Rectangle((int)Position.X, (int)Position.Y, (int)Size.X, (int)Size.Y), null, ColorIn);
        }
    }
}
