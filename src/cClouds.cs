/*
 * Drifts cloud sprites horizontally across an area, all in one randomly chosen wind direction.
 * LoadContent loads three cloud textures, records the target count and the area, places an initial
 * random set and picks the wind. Update moves each cloud by its speed times the elapsed seconds
 * and drops clouds that are far past either edge. It then tops the set up with at most one new
 * cloud every 20 seconds. Both Draw overloads draw every cloud, and one of them also passes a
 * color to each cloud.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{
    class cClouds
    {
        Random r = new Random();

        Texture2D cloudTexture;
        Texture2D cloudTexture2;
        Texture2D cloudTexture3;

        Vector2 cloudVelocity;
        List<cSprite> clouds = new List<cSprite>();
        /// <summary>
        /// The target number of clouds. RefreshCloudCount adds clouds one at a time until the set
        /// reaches it.
        /// </summary>
        public int cloudCount = 0;

        /// <summary>
        /// Either 1 or -1, chosen with equal odds in LoadContent. It multiplies every cloud's step,
        /// so all clouds move in the same direction.
        /// </summary>
        int WindDirection;

        /// <summary>
        /// Total game seconds at the last spawn. Because it starts at 0, the first refill cloud
        /// appears once total game time passes 20 seconds.
        /// </summary>
        float CloudSpawnTime;

        Rectangle mAllowedArea;
        /// <summary>
        /// Reports the width of the first texture only, whichever textures the clouds actually use.
        /// </summary>
        public float Width { get { return cloudTexture.Width; } }

        public void LoadContent(ContentManager ContentManagerIn, int countIn, Rectangle allowedAreaIn)
        {
            cloudTexture = ContentManagerIn.Load<Texture2D>("cloud");
            cloudTexture2 = ContentManagerIn.Load<Texture2D>("cloud2");
            cloudTexture3 = ContentManagerIn.Load<Texture2D>("cloud3");
            cloudCount = countIn;
            CloudSpawnTime = 0;
            mAllowedArea = allowedAreaIn;
            
            GenerateClouds();
           
            if (cUtility.RandomRange(1, 2) == 1)
            {
                WindDirection = 1;
            }
            else
            {
                WindDirection = -1;
            }
        }

        public void Update(GameTime GameTimeIn)
        {
            for (int i = 0; i < clouds.Count; i++)
            {
                // The step is speed in units per second times the elapsed seconds. A cloud at
                // speed 20 over a 1/60 second frame moves about 0.33.
                cloudVelocity = (clouds[i].Velocity * (float)GameTimeIn.ElapsedGameTime.TotalSeconds);
                // Remove clouds that are off-screen
                if (clouds[i].Position.X > clouds[i].AllowedArea.Right + (clouds[i].Size.X * 2))
                {
                    clouds.RemoveAt(i);
                }
                else if (clouds[i].Position.X < clouds[i].AllowedArea.Left - (clouds[i].Size.X * 2))
                {
                    clouds.RemoveAt(i);
                }
                else // if NOT off-screen, move appropriately
                {
                    clouds[i].Position += clouds[i].Direction * cloudVelocity * WindDirection;
                }
            }

            RefreshCloudCount( GameTimeIn );
        }

        private void GenerateClouds()
        {
            // The inclusive bounds give 2 to cloudCount - 1 clouds, for example 2 to 4 for a count
            // of 5. A count below 2 makes Random.Next throw.
            int initialCount = cUtility.RandomRange(2, cloudCount - 1);
            int random;

            for (int i = 0; i < initialCount; i++)
            {
                cSprite sprite = new cSprite();
                sprite.Position.Y = cUtility.RandomRange(90, 250);
                sprite.Velocity.X = cUtility.RandomRange(10, 25);
                sprite.AllowedArea = mAllowedArea;
                // Each of the three textures is equally likely. Size is taken from the chosen
                // texture, so the edge tests in Update use the cloud's real width.
                random = cUtility.RandomRange(0, 2);
                switch (random)
                {
                    case 0:
                        sprite.SpriteTexture = cloudTexture;
                        sprite.Size = new Vector2(cloudTexture.Width, cloudTexture.Height);
                        break;
                    case 1:
                        sprite.SpriteTexture = cloudTexture2;
                        sprite.Size = new Vector2(cloudTexture2.Width, cloudTexture2.Height);
                        break;
                    case 2:
                        sprite.SpriteTexture = cloudTexture3;
                        sprite.Size = new Vector2(cloudTexture3.Width, cloudTexture3.Height);
                        break;
                }

                // Initial clouds can start anywhere across the area, unlike refill clouds, which
                // start outside it.
                sprite.Position.X = cUtility.RandomRange(sprite.AllowedArea.Left, sprite.AllowedArea.Right);

                clouds.Add(sprite);
            }
        }

        private void RefreshCloudCount(GameTime GameTimeIn)
        {
            if (clouds.Count < cloudCount)
            {
                int random;
                cSprite tempSprite;
                TimeSpan elapsedTime;

                elapsedTime = GameTimeIn.TotalGameTime;
                // At most one cloud is added per call, and only when more than 20 seconds of total
                // game time have passed since the last spawn.
                if ((float)elapsedTime.TotalSeconds > CloudSpawnTime + 20.0f)
                {
                    tempSprite = new cSprite();
                    tempSprite.Position.Y = cUtility.RandomRange(90, 250);
                    tempSprite.Velocity.X = cUtility.RandomRange(10, 25);
                    random = cUtility.RandomRange(0, 2);
                    switch (random)
                    {
                        case 0:
                            tempSprite.SpriteTexture = cloudTexture;
                            tempSprite.Size = new Vector2(cloudTexture.Width, cloudTexture.Height);
                            break;
                        case 1:
                            tempSprite.SpriteTexture = cloudTexture2;
                            tempSprite.Size = new Vector2(cloudTexture2.Width, cloudTexture2.Height);
                            break;
                        case 2:
                            tempSprite.SpriteTexture = cloudTexture3;
                            tempSprite.Size = new Vector2(cloudTexture3.Width, cloudTexture3.Height);
                            break;
                    }
                    tempSprite.AllowedArea = mAllowedArea;
                    // A new cloud starts one width outside the upwind edge. With wind 1 and Left
                    // at 0, a cloud 100 wide starts at -100 and drifts right into view.
                    if (WindDirection == 1)
                    {
                        tempSprite.Position.X = tempSprite.AllowedArea.Left - tempSprite.Size.X;
                    }
                    else
                    {
                        tempSprite.Position.X = tempSprite.AllowedArea.Right + tempSprite.Size.X;
                    }

                    clouds.Add(tempSprite);
                    CloudSpawnTime = (float)GameTimeIn.TotalGameTime.TotalSeconds;
                }
            }
        }

        public void Draw(SpriteBatch SpriteBatchIn)
        {
            for (int i = 0; i < clouds.Count; i++)
            {
                clouds[i].Draw(SpriteBatchIn);
            }
        }

        public void Draw(SpriteBatch SpriteBatchIn, Color ColorIn)
        {
            for (int i = 0; i < clouds.Count; i++)
            {
                clouds[i].Draw(SpriteBatchIn, ColorIn);
            }
        }
    }
}
