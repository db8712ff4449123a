/*
 * Static helpers for random numbers, an overlap test for axis-aligned boxes and a numbered color
 * table. Every random helper draws from one shared generator, so calls from anywhere in the game
 * share a single sequence.
 */
using Microsoft.Xna.Framework;
using System;

namespace CowCatch
{
    public static class cUtility
    {
        private static Random mRandom = new Random();
        public static bool IsTrialMode = true;

        #region Generates a random int from 0 to value passed
        /// <summary>
        /// Returns 0 up to ExclusiveMaxIn - 1. An argument of 0 returns 0, and a negative one makes
        /// Random.Next throw.
        /// </summary>
        public static int Random(int ExclusiveMaxIn)
        {
            return mRandom.Next(ExclusiveMaxIn);
        }
        #endregion

        #region Generates a random int between values passed in
        /// <summary>
        /// For example, RandomRange(1, 2) yields 1 or 2 with equal odds. Random.Next throws when
        /// MinIn exceeds MaxIn + 1.
        /// </summary>
        public static int RandomRange(int MinIn, int MaxIn)
        {
            return mRandom.Next(MinIn, MaxIn + 1); //Adding 1 so the range is inclusive, both ends
        }
        #endregion

        #region Generates a random double between 0 and 1
        public static double RandomDouble()
        {
            return mRandom.NextDouble();
        }
        #endregion

        #region Collision with square
        /// <summary>
        /// Each branch rejects box 2 when it lies wholly above, below, left or right of box 1.
        /// Because the tests are strict, boxes that only touch still collide: box 1 at (0,0) with
        /// size (10,10) and box 2 at (10,0) pass every test, since 10 &gt; 0 + 10 is false.
        /// </summary>
        public static bool IsCollision(Vector2 Position1In, Vector2 Size1In, Vector2 Position2In, Vector2 Size2In)
        {
            if (Position2In.Y + Size2In.Y < Position1In.Y) 
            {
                return false;
            }
            else if (Position2In.Y > Position1In.Y + Size1In.Y)
            {
                return false;
            }
            else if (Position2In.X + Size2In.X < Position1In.X) 
            {
                return false;
            }
            else if (Position2In.X > Position1In.X + Size1In.X)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion

        #region Returns the color for the number passed in
        /// <summary>
        /// The numbers 0 to 6 each map to a fixed color. Any other number, including a negative
        /// one, falls back to white.
        /// </summary>
        public static Microsoft.Xna.Framework.Color GetColor(int ColorNumberIn)
        {
            switch (ColorNumberIn)
            {
                case 0:
                    return new Color(5, 255, 229);
                case 1:
                    return new Color(255, 53, 67);
                case 2:
                    return new Color(255, 164, 33);
                case 3:
                    return new Color(0, 255, 0);
                case 4:
                    return new Color(1, 115, 255);
                case 5:
                    return new Color(232, 81, 255);
                case 6:
                    return new Color(255, 255, 64);
                default:
                    return Color.White;
            }
        }
        #endregion
    }
}
