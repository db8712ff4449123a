using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

// Namespace(s)
namespace CowCatch
{
    /// <summary>
    /// Owns the falling cows. It spawns them under the beam on a timer, spins and drops them, and
    /// handles catches and misses.
    /// </summary>
    class cCows
    {
        #region Set Fields
        private int mElapsedMilli = 0;
        private float mElapsedSeconds;

        private Texture2D cowTexture;
        private Rectangle mAllowedArea;
        private SpriteFont font;
        #endregion
        #region Get Fields
        public float Width
        {
            // Valid only after LoadContent has set the texture.
            get { return cowTexture.Width; }
        }
        private List<cSprite> cows = new List<cSprite>();
        public cAudioManager AudioManager { get; set; }
        private float mCircle = MathHelper.TwoPi;
        /// <summary>
        /// Bounds for the cows
        /// </summary>
        public Rectangle AllowedArea
        {
            set
            {
                // Existing cows get the new bounds here. Cows dropped later copy mAllowedArea in
                // DropCow.
                mAllowedArea = value;
                for (int i = 0; i < cows.Count; i++)
                {
                    cows[i].AllowedArea = mAllowedArea;
                }
            }
        }
        public SpriteFont Font
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
            }
        }
        #endregion
        #region Load Content
        public void LoadContent(ContentManager ContentManagerIn, string NameIn)
        {
            cowTexture = ContentManagerIn.Load<Texture2D>(NameIn);
        }
        #endregion
        #region Update
        /// <summary>
        /// Updates the position, rotation, and timing of the cows
        /// </summary>
        /// <param name="theGameTime">Elapsed time</param>
        /// <param name="PositionIn">The position of the beam</param>
        public void Update(GameTime theGameTime, Vector2 PositionIn)
        {
            // Store the elapsed game time
            mElapsedSeconds = (float)theGameTime.ElapsedGameTime.TotalSeconds;
            // Counter
            mElapsedMilli += theGameTime.ElapsedGameTime.Milliseconds;
            // Let another cow drop, every so many milliseconds
            if (mElapsedMilli > cGamePlay.CowDropDelay)
            {
                // The timer resets to zero after each drop, so any time past the delay is
                // discarded. If the delay were 1000 ms with 16 ms frames, a drop would land at
                // 1008 ms and counting would restart from 0.
                cParticleManager.DoBeam(PositionIn + new Vector2(0, 30));
                DropCow(PositionIn);
                ResetTimer();
            }
            for (int i = 0; i < cows.Count; i++)
            {
                // Rotate cow depending on RotationDirection
                // 0 = Clockwise:   0, 1, 2, 3, 4, 5, 6, 7... 
                // 1 = Counter:     7, 6, 5, 4, 3, 2, 1, 0...
                // % mCircle mods the elapsed time by 2PI
                if (cows[i].RotationDirection == 0)
                {
                    // The spin per update is the frame time plus the cow's own offset. A 1/60 s
                    // frame with an offset of 0.02 gives about 0.037 rad. The modulo leaves any
                    // frame shorter than 2π seconds unchanged.
                    cows[i].Rotation += ((mElapsedSeconds % mCircle) + cows[i].RotationAddition);
                }
                else
                {
                    cows[i].Rotation -= ((mElapsedSeconds % mCircle) + cows[i].RotationAddition);
                }

                // Cows fall a fixed 5 px per update, not scaled by elapsed time.
                cows[i].Position = new Vector2(cows[i].Position.X, cows[i].Position.Y + 5);
                // Collision Detection = falling through the bottom
                if (cows[i].Position.Y >= mAllowedArea.Bottom)
                {
                    // One cow reaching the bottom counts as a single miss and removes every cow.
                    // After Clear the loop ends, because Count is 0.
                    cParticleManager.DoSplash(cows[i].Position);
                    cParticleManager.DoSmoke(new Vector2(cows[i].Position.X, cows[i].Position.Y + 10));
                    cGamePlay.ScoreMiss();
                    // clear screen
                    cows.Clear();
                    // Evil (surprised because I left this in... I didn't know how to stop it).
                    // Actually, it adds the tryptophan of explosions to the game, adding perfect synergy with the other
                    //      loud sounds... this actually became a feature!
                    AudioManager.PlaySFXCue("explosion");
                }
            }
        }
        private void ResetTimer()
        {
            mElapsedMilli = 0;
        }
        private void DropCow(Vector2 PositionIn)
        {
            cSprite cow = new cSprite();
            cow.Position = PositionIn;
            // Each cow gets its own spin offset so cows turn at different rates.
            cow.RotationAddition = (float)(cUtility.RandomDouble() / 25d);
            cow.RotationDirection = cUtility.RandomRange(0, 1);
            // Values with no case leave Effects as cSprite sets it.
            switch (cUtility.RandomRange(0, 4))
            {
                case (0):
                    cow.Effects = SpriteEffects.FlipHorizontally;
                    break;
                case (2):
                    cow.Effects = SpriteEffects.FlipVertically;
                    break;
                case (3):
                    cow.Effects = SpriteEffects.None;
                    break;
                default: 
                    break;
            }
            cow.SpriteTexture = cowTexture;
            cow.Size = new Vector2(cowTexture.Width, cowTexture.Height);
            // The origin is top-centre, so Position marks the cow's top middle and the cow spins
            // around that point.
            cow.Origin = new Vector2(cow.Size.X / 2, 0);
            cow.AllowedArea = mAllowedArea;
            cow.PowerUp = cGamePlay.GetCowPower();
            AudioManager.PlaySFXCue("lasernoise");
            cows.Add(cow);
        }
        /// <summary>
        /// Positions of all of the cows with PowerUps
        /// Used for particle effects
        /// </summary>
        /// <returns>Returns an array of Vector2 positions</returns>
        public Vector2[] GetPowerCowsPositions()
        {
            List<Vector2> positions = new List<Vector2>();
            for (int x = 0; x < cows.Count; x++)
            {
                if (cows[x].PowerUp > 0)
                {
                    // The particle position is 5 px above each power cow.
                    positions.Add(new Vector2(cows[x].Position.X, cows[x].Position.Y - 5));
                }
            }
            // Return array
            return positions.ToArray();
        }
        #endregion
        #region Draw
        /// <summary>
        /// Draws all the cows
        /// </summary>
        public void Draw(SpriteBatch SpriteBatchIn)
        {
            // Loop through all of the cows in the list spawned
            // Draw them with the position given
            for (int i = 0; i < cows.Count; i++)
            {
                cows[i].Draw(SpriteBatchIn);
            }
        }
        #endregion
        #region CowCatching
        public void CatchCows(Vector2 PositionIn, Vector2 SizeIn)
        {
            for (int i = 0; i < cows.Count; i++)
            {
                // The catch box is the given position shifted by (20, 28) and sized by SizeIn.
                if (cUtility.IsCollision(cows[i].Position, cows[i].Size, PositionIn + 
                    new Vector2(20, 28), SizeIn))
                {
                    if (cows[i].PowerUp != 0)  // We have to do the 3 times thing, of course.
                    {
                        AudioManager.PlaySFXCue("cowmoo");
                        // Power cows score with the flag set, and their floating text also shows
                        // the current combo count.
                        int points = cGamePlay.ScoreCatch(true);
                        Vector2 textPosition = new Vector2(cows[i].Position.X - 30, cows[i].Position.Y - 30);
                        cSpriteFontFloating.DrawText(font, textPosition, points.ToString() + " x" + cGamePlay.ComboCount, Color.White);
                    }
                    else
                    {
                        int points = cGamePlay.ScoreCatch(false);
                        Vector2 textPosition = new Vector2(cows[i].Position.X - 25, cows[i].Position.Y - 30);
                        cSpriteFontFloating.DrawText(font, textPosition, points.ToString(), Color.White);
                    }
                    AudioManager.PlaySFXCue("haywagonrustle");
                    // RemoveAt shifts the next cow into slot i, and i++ then passes over it, so
                    // that cow is tested on the next update.
                    cows.RemoveAt(i);
                }
            }
        }
        private Vector2 GetMultiplierPosition(Vector2 offset, Vector2 longStringSize, string shortString)
        {
            return offset + new Vector2((longStringSize.X - font.MeasureString(shortString).X) / 2.0f, -30);
        }
        #endregion
    }
}
