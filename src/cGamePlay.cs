using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    /// <summary>
    /// Static game state shared by the gameplay and summary screens; Initialize must run before
    /// each game because every counter, limit and flag lives here and carries over from the last
    /// game otherwise.
    /// </summary>
    internal static class cGamePlay
    {
        #region members
        /// <summary>
        /// Player controlling the game at any given time.
        /// </summary>
        public static PlayerIndex CurrentPlayerIndex;

        /// <summary>
        /// Name of player playing the game.
        /// </summary>
        public static string Player = "Player";

        /// <summary>
        /// The game type [default = Standard]
        /// </summary>
        public static eGameType GameType;

        /// <summary>
        /// Is the game over?
        /// </summary>
        public static bool GameOver;

        /// <summary>
        /// Player's number of lives.
        /// </summary>
        public static int Lives;

        /// <summary>
        /// Player's current score.
        /// </summary>
        public static int Score;

        /// <summary>
        /// Time elapsed in the game.
        /// </summary>
        public static TimeSpan Time;

        /// <summary>
        /// The total number of cows the player has caught.
        /// </summary>
        public static int TotalCowsCaught;

        /// <summary>
        /// The total number of power cows the player has caught.
        /// </summary>
        public static int TotalPowerCowsCaught;

        /// <summary>
        /// The highest multiplier the player has reached.
        /// </summary>
        public static int HighestMultiplier;

        /// <summary>
        /// Remains 1 until you catch a powercow. Then it is incremented up to the current multiplier value.
        /// </summary>
        public static int ComboCount;

        /// <summary>
        /// Controls the dropping of power cows.
        /// </summary>
        private static int mPowerCowRarity;

        /// <summary>
        /// Controls the pacing of the cows that are dropped.
        /// </summary>
        public static int CowDropDelay;

        /// <summary>
        /// Used to calculate the new drop delay value when increasing difficulty.
        /// </summary>
        private static int mDropIncrement;

        /// <summary>
        /// Determines if the difficulty should continue to gradually increase.
        /// </summary>
        private static bool mDoDropIncrease;

        /// <summary>
        /// The absoulute difficulty max for cow dropping speed.
        /// </summary>
        private static int mDropIncreaseMax;

        /// <summary>
        /// Keeps track of the current game counter value.
        /// </summary>
        private static float mDropIncreaseCounter;

        /// <summary>
        /// Controls the rate at which the difficulty increases.
        /// </summary>
        private static int mDropIncreaseInterval;

        /// <summary>
        /// Controls the horizontal movement speed of the UFO.
        /// </summary>
        public static Vector2 UFOVelocity;

        /// <summary>
        /// Used to calculate the difficulty of the horizontal movement speed.
        /// </summary>
        private static float mSpeedIncrement;

        /// <summary>
        /// Determines if the difficulty should continue to gradually increase.
        /// </summary>
        private static bool mDoSpeedIncrease;

        /// <summary>
        /// The absolute difficulty max for the horizontal movement speed.
        /// </summary>
        private static int mSpeedIncreaseMax;

        /// <summary>
        /// Keeps track of the current game counter value.
        /// </summary>
        private static float mSpeedIncreaseCounter;

        /// <summary>
        /// Controls the rate at which the difficulty increases.
        /// </summary>
        private static int mSpeedIncreaseInterval;

        /// <summary>
        /// Used to count the number of chimes played when time is running out.
        /// </summary>
        private static int chimeCount;

        /// <summary>
        /// TimeSpan that specifies time to play for the timer mode.
        /// </summary>
        public static TimeSpan MaxTimeSpan;

        /// <summary>
        /// TimeSpan that specifies the actual amount of playing time.
        /// </summary>
        public static TimeSpan ElapsedTimeSpan;

        /// <summary>
        /// Must be assigned before Update runs in a timed mode, since the countdown chimes call it
        /// directly.
        /// </summary>
        public static cAudioManager AudioManager;
        #endregion

        /// <summary>
        /// Initializes all game play variables.
        /// </summary>
        public static void Initialize(eGameType GameTypeIn)
        {
            // Reset everything that carries over between games; chimeCount starts at 3 so the
            // three countdown chimes can fire once each.
            GameOver = false;
            GameType = GameTypeIn;
            Score = 0;
            Time = TimeSpan.Zero;
            TotalCowsCaught = 0;
            TotalPowerCowsCaught = 0;
            // Multiplier stats start at 1, not 0, so a catch with no power cows still scores 1000
            // points.
            HighestMultiplier = 1;
            ComboCount = 1;
            mPowerCowRarity = 4;
            chimeCount = 3;

            // An unlisted game type leaves lives, delays and velocities at whatever the previous
            // game set.
            switch (GameType)
            {
                case eGameType.Standard:
                    Lives = 3;
                    CowDropDelay = 850;
                    mDropIncrement = 5;
                    mDoDropIncrease = true;
                    mDropIncreaseMax = 130;
                    mDropIncreaseCounter = 0;
                    mDropIncreaseInterval = 900;
                    UFOVelocity = new Vector2(130, 0);
                    mSpeedIncrement = 20;
                    mDoSpeedIncrease = true;
                    mSpeedIncreaseMax = 4000;
                    mSpeedIncreaseCounter = 0;
                    mSpeedIncreaseInterval = 1400;
                    // The endurance modes end on lives, not time; a span of 365 days keeps the
                    // timed check from ever ending them.
                    MaxTimeSpan = new TimeSpan(365, 0, 0, 0);
                    ElapsedTimeSpan = TimeSpan.Zero;
                    break;
                case eGameType.Timed:
                    // Timed modes end on the clock; the large life count keeps ScoreMiss from
                    // reaching zero lives during a two minute round.
                    Lives = 999999;
                    CowDropDelay = 850;
                    mDropIncrement = 20;
                    mDoDropIncrease = true;
                    mDropIncreaseMax = 160;
                    mDropIncreaseCounter = 0;
                    mDropIncreaseInterval = 900;
                    UFOVelocity = new Vector2(130, 0);
                    mSpeedIncrement = 70;
                    mDoSpeedIncrease = true;
                    mSpeedIncreaseMax = 2100;
                    mSpeedIncreaseCounter = 0;
                    mSpeedIncreaseInterval = 1400;
                    // Two minutes of play; Update compares ElapsedTimeSpan against this.
                    MaxTimeSpan = new TimeSpan(0, 2, 0);
                    ElapsedTimeSpan = TimeSpan.Zero;
                    break;
                case eGameType.StandardHardcore:
                    Lives = 1;
                    CowDropDelay = 850;
                    mDropIncrement = 5;
                    mDoDropIncrease = true;
                    mDropIncreaseMax = 130;
                    mDropIncreaseCounter = 0;
                    mDropIncreaseInterval = 900;
                    UFOVelocity = new Vector2(130, 0);
                    mSpeedIncrement = 20;
                    mDoSpeedIncrease = true;
                    mSpeedIncreaseMax = 4000;
                    mSpeedIncreaseCounter = 0;
                    mSpeedIncreaseInterval = 1400;
                    MaxTimeSpan = new TimeSpan(365, 0, 0, 0);
                    ElapsedTimeSpan = TimeSpan.Zero;
                    break;
                case eGameType.TimedHardcore:
                    Lives = 999999;
                    CowDropDelay = 450;
                    mDropIncrement = 25;
                    mDoDropIncrease = true;
                    mDropIncreaseMax = 130;
                    mDropIncreaseCounter = 0;
                    mDropIncreaseInterval = 600;
                    // Hardcore timed starts faster and ramps harder: shorter delay, higher base
                    // speed, and larger steps every 600 ms instead of 900 ms.
                    UFOVelocity = new Vector2(500, 0);
                    mSpeedIncrement = 200;
                    mDoSpeedIncrease = true;
                    mSpeedIncreaseMax = 2300;
                    mSpeedIncreaseCounter = 0;
                    mSpeedIncreaseInterval = 1400;
                    MaxTimeSpan = new TimeSpan(0, 2, 0);
                    ElapsedTimeSpan = TimeSpan.Zero;
                    break;
            }
        }

        /// <summary>
        /// Returns the power-cow type (if any).
        /// </summary>
        public static int GetCowPower()
        {
            int types = 6;  //this should equal the number of different power cows
            int cowPower = 0;

            // With a rarity of 4, the first roll hits 0 one time in four. The second roll can also
            // give 0, so a power cow appears less often than that, if RandomRange excludes its
            // upper bound.
            if (cUtility.RandomRange(0, mPowerCowRarity) == 0)
            {
                // Result is a type index from the second roll; 0 means a plain cow, so keep types
                // in step with the number of power cow kinds.
                cowPower = cUtility.RandomRange(0, types);
            }

            return cowPower;
        }

        /// <summary>
        /// Called when a cow is caught.  Updates the players score and returns the value.
        /// </summary>
        /// <param name="isPowerCow">Determines if the caught cow is a power cow or not.</param>
        public static int ScoreCatch(bool isPowerCow)
        {
            if(isPowerCow)
            {
                TotalPowerCowsCaught++;  //update total power cows caught stat
                // Each power cow raises the multiplier by one, and it holds until the next miss.
                ComboCount++;   //increasae combo count since player caught a power cow

                if(ComboCount > HighestMultiplier)  //update highest score multiplier stat
                {
                    HighestMultiplier = ComboCount;
                }
            }

            TotalCowsCaught++;  //update total cows caught stat

            // Example: after two power cows ComboCount is 3, so each catch, including the power
            // cow itself, is worth 3000.
            int increment = 1000 * ComboCount;   //get current score increment value

            Score += increment;   //increase players score

            return increment;
        }

        /// <summary>
        /// Called when a miss is scored.  Resets the power cow combo counter.
        /// </summary>
        public static void ScoreMiss()
        {
            // In timed modes Lives is not checked by Update, so only the combo reset and the
            // difficulty reset below matter there.
            Lives--;
            ComboCount = 1;

            // A miss in a timed mode throws the drop delay and UFO speed back to their starting
            // values, but the ramp counters are not cleared.
            if(GameType == eGameType.Timed)
            {
                CowDropDelay = 850;
                UFOVelocity = new Vector2(130, 0);
            }
            else if(GameType == eGameType.TimedHardcore)
            {
                CowDropDelay = 450;
                UFOVelocity = new Vector2(500, 0);
            }

            cRumble.DoMissRumble(CurrentPlayerIndex);
        }

        /// <summary>
        /// Updates the game and controls the difficulty of the game.
        /// </summary>
        public static void Update(GameTime theGameTime)
        {
            // Time counts every update for the summary screen, independent of ElapsedTimeSpan.
            Time += theGameTime.ElapsedGameTime;

            #region update game counters
            if(mDoSpeedIncrease)
            {
                // TimeSpan.Milliseconds is only the 0-999 part of the span, so a frame longer than
                // one second adds less than its full length.
                mSpeedIncreaseCounter += theGameTime.ElapsedGameTime.Milliseconds;
            }

            if(mDoDropIncrease)
            {
                mDropIncreaseCounter += theGameTime.ElapsedGameTime.Milliseconds;
            }
            #endregion

            #region increment game difficulty
            switch (GameType)
            {
                case eGameType.Standard:
                    if(GameType == eGameType.Standard)  //check for the lack of lives
                    {
                        if(Lives < 1)
                        {
                            GameOver = true;
                        }
                    }

                    ElapsedTimeSpan += theGameTime.ElapsedGameTime;

                    if (mDoSpeedIncrease)
                    {
                        if(mSpeedIncreaseCounter >= mSpeedIncreaseInterval)
                        {
                            if(UFOVelocity.X + mSpeedIncrement < mSpeedIncreaseMax)
                            {
                                UFOVelocity += new Vector2(mSpeedIncrement, 0);
                                mSpeedIncreaseCounter = 0;
                            }
                            else
                            {
                                // Once the speed hits its cap in the endurance modes, speed
                                // ramping stops and only the drop rate keeps getting harder.
                                UFOVelocity = new Vector2(mSpeedIncreaseMax, 0);
                                mDoSpeedIncrease = false;
                                mDoDropIncrease = true;
                            }
                        }
                    }

                    if (mDoDropIncrease)
                    {
                        if (mDropIncreaseCounter >= mDropIncreaseInterval)
                        {
                            // Delay falls in steps while it stays above the floor, then clamps to
                            // the floor. Example: Standard goes 850, 845 … to 130 at 5 ms per 900
                            // ms of play.
                            if (CowDropDelay - mDropIncrement > mDropIncreaseMax)
                            {
                                CowDropDelay -= mDropIncrement;
                                mDropIncreaseCounter = 0;
                            }
                            else
                            {
                                CowDropDelay = mDropIncreaseMax;
                                mDoDropIncrease = false;
                            }
                        }
                    }
                    break;
                case eGameType.StandardHardcore:
                    if (GameType == eGameType.StandardHardcore)  //check for the lack of lives
                    {
                        if (Lives < 1)
                        {
                            GameOver = true;
                        }
                    }

                    ElapsedTimeSpan += theGameTime.ElapsedGameTime;

                    if (mDoSpeedIncrease)
                    {
                        if (mSpeedIncreaseCounter >= mSpeedIncreaseInterval)
                        {
                            if (UFOVelocity.X + mSpeedIncrement < mSpeedIncreaseMax)
                            {
                                UFOVelocity += new Vector2(mSpeedIncrement, 0);
                                mSpeedIncreaseCounter = 0;
                            }
                            else
                            {
                                UFOVelocity = new Vector2(mSpeedIncreaseMax, 0);
                                mDoSpeedIncrease = false;
                                mDoDropIncrease = true;
                            }
                        }
                    }

                    if (mDoDropIncrease)
                    {
                        if (mDropIncreaseCounter >= mDropIncreaseInterval)
                        {
                            if (CowDropDelay - mDropIncrement > mDropIncreaseMax)
                            {
                                CowDropDelay -= mDropIncrement;
                                mDropIncreaseCounter = 0;
                            }
                            else
                            {
                                CowDropDelay = mDropIncreaseMax;
                                mDoDropIncrease = false;
                            }
                        }
                    }
                    break;
                case eGameType.Timed:
                    if(GameType == eGameType.Timed)
                    {
                        // This is checked before ElapsedTimeSpan is advanced, so the game ends on
                        // the first update after the limit is reached.
                        if(ElapsedTimeSpan >= MaxTimeSpan)
                        {
                            GameOver = true;
                        }
                    }

                    ElapsedTimeSpan += theGameTime.ElapsedGameTime;

                    //play chimes when time is running out
                    if(MaxTimeSpan - ElapsedTimeSpan <= new TimeSpan(0, 0, 1) && chimeCount == 1)
                    {
                        AudioManager.PlaySFXCue("chime");
                        chimeCount--;
                    }
                    else if(MaxTimeSpan - ElapsedTimeSpan <= new TimeSpan(0, 0, 2) && chimeCount == 2)
                    {
                        AudioManager.PlaySFXCue("chime");
                        chimeCount--;
                    }
                    else if (MaxTimeSpan - ElapsedTimeSpan <= new TimeSpan(0, 0, 3) && chimeCount == 3)
                    {
                        AudioManager.PlaySFXCue("chime");
                        chimeCount--;
                    }

                    if (mDoSpeedIncrease)
                    {
                        if (mSpeedIncreaseCounter >= mSpeedIncreaseInterval)
                        {
                            if (UFOVelocity.X + mSpeedIncrement < mSpeedIncreaseMax)
                            {
                                UFOVelocity += new Vector2(mSpeedIncrement, 0);
                                mSpeedIncreaseCounter = 0;
                            }
                            else
                            {
                                // Timed modes clamp speed at the cap but never clear the ramp
                                // flags, so the cap is reapplied on later checks instead of
                                // stopping the ramp.
                                UFOVelocity = new Vector2(mSpeedIncreaseMax, 0);
                            }
                        }
                    }

                    if (mDoDropIncrease)
                    {
                        if (mDropIncreaseCounter >= mDropIncreaseInterval)
                        {
                            if (CowDropDelay - mDropIncrement > mDropIncreaseMax)
                            {
                                CowDropDelay -= mDropIncrement;
                                mDropIncreaseCounter = 0;
                            }
                            else
                            {
                                // The counter is not reset once the floor is reached, so this
                                // clamp runs every frame from then on. That keeps the delay at the
                                // floor.
                                CowDropDelay = mDropIncreaseMax;
                            }
                        }
                    }
                    break;
                case eGameType.TimedHardcore:
                    if (GameType == eGameType.TimedHardcore)
                    {
                        if (ElapsedTimeSpan >= MaxTimeSpan)
                        {
                            GameOver = true;
                        }
                    }

                    ElapsedTimeSpan += theGameTime.ElapsedGameTime;

                    //play chimes when time is running out
                    if (MaxTimeSpan - ElapsedTimeSpan <= new TimeSpan(0, 0, 1) && chimeCount == 1)
                    {
                        AudioManager.PlaySFXCue("chime");
                        chimeCount--;
                    }
                    else if (MaxTimeSpan - ElapsedTimeSpan <= new TimeSpan(0, 0, 2) && chimeCount == 2)
                    {
                        AudioManager.PlaySFXCue("chime");
                        chimeCount--;
                    }
                    else if (MaxTimeSpan - ElapsedTimeSpan <= new TimeSpan(0, 0, 3) && chimeCount == 3)
                    {
                        AudioManager.PlaySFXCue("chime");
                        chimeCount--;
                    }

                    if (mDoSpeedIncrease)
                    {
                        if (mSpeedIncreaseCounter >= mSpeedIncreaseInterval)
                        {
                            if (UFOVelocity.X + mSpeedIncrement < mSpeedIncreaseMax)
                            {
                                UFOVelocity += new Vector2(mSpeedIncrement, 0);
                                mSpeedIncreaseCounter = 0;
                            }
                            else
                            {
                                UFOVelocity = new Vector2(mSpeedIncreaseMax, 0);
                            }
                        }
                    }

                    if (mDoDropIncrease)
                    {
                        if (mDropIncreaseCounter >= mDropIncreaseInterval)
                        {
                            if (CowDropDelay - mDropIncrement > mDropIncreaseMax)
                            {
                                CowDropDelay -= mDropIncrement;
                                mDropIncreaseCounter = 0;
                            }
                            else
                            {
                                CowDropDelay = mDropIncreaseMax;
                            }
                        }
                    }
                    break;
            }
            #endregion
        }

        public static void Draw(SpriteBatch SpriteBatchIn)
        {
        }
    }
}
