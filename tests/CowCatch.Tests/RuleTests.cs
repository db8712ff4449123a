/*
 * Calls the game's rules directly rather than through key presses: high score ranking and saving,
 * cGamePlay's lives, scoring, pace, clock and chimes, collision and random ranges, menu input,
 * catcher steering, screen transitions and menu wrapping. Tests of shared state call
 * HighScores.Init or cGamePlay.Initialize first, instead of relying on whatever an earlier test
 * left. Updates are driven by hand-made GameTime steps, so each rule can be traced with exact
 * numbers. The screen tests start a GameDriver only so that a ScreenManager exists to add screens
 * to.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CowCatch.Tests
{
    public class HighScoresTests
    {
        [Fact]
        public void Qualifying_IsStrictlyGreaterThanAnEntry()
        {
            HighScores.Init();
            HighScores scores = new HighScores();

            // After Init, the lowest Timed entry is 1000, so 1000 only ties and fails, while 1001
            // beats it and qualifies.
            Assert.False(scores.CheckHighScore(eGameType.Timed, 1000));
            Assert.True(scores.CheckHighScore(eGameType.Timed, 1001));
            // The game type 7, cast from a number, is refused even with 50000.
            Assert.False(scores.CheckHighScore((eGameType)7, 50000));
        }

        [Fact]
        public void Update_InsertsAtItsRankAboveATieAndDropsTheTenth()
        {
            // The test starts from a new folder with no device chosen, so it does not begin with
            // the device an earlier test chose.
            GameDriver.FreshStorage();
            HighScores.Device = null;
            HighScores.Init();
            cGamePlay.Player = "Newcomer";
            try
            {
                // 9000 ties the second entry and goes above it: the old 9000 moves to index 2, and
                // 1000 drops off the end.
                new HighScores().UpdateHighScores(eGameType.StandardHardcore, 9000);
            }
            finally
            {
                cGamePlay.Player = "Player";
            }

            HighScore[] table = new HighScores().StandardHardcore;
            Assert.Equal(new[] { 10000, 9000, 9000, 8000, 7000, 6000, 5000, 4000, 3000, 2000 }, table.Select(entry => entry.Score));
            Assert.Equal("Newcomer", table[1].Player);
            Assert.Equal("Player", table[2].Player);
            // The other tables are left alone: Standard still ends at 1000.
            Assert.Equal(1000, new HighScores().Standard[9].Score);
        }

        [Fact]
        public void SaveAndLoad_RoundTripThroughTheStorageDevice()
        {
            GameDriver.FreshStorage();
            HighScores.Init();
            // Load leaves a storage device chosen.
            HighScores.Load();
            Assert.NotNull(HighScores.Device);
            // 7500 ranks between 8000 and 7000 at index 3, and the table is saved.
            new HighScores().UpdateHighScores(eGameType.Standard, 7500);

            // Init puts back the defaults, so index 3 reads 7000 again until Load reads the file.
            HighScores.Init();
            Assert.Equal(7000, new HighScores().Standard[3].Score);
            HighScores.Load();

            Assert.Equal(7500, new HighScores().Standard[3].Score);
            // The file holds the table without 1000, which the insert pushed out, so the last
            // entry is 2000.
            Assert.Equal(2000, new HighScores().Standard[9].Score);
            Assert.False(HighScores.StorageFailure);
        }

        [Fact]
        public void Load_WithNoSaveFileLeavesTheTablesAsTheyWere()
        {
            GameDriver.FreshStorage();
            HighScores.Init();
            // A mark in memory that reading a save file would replace.
            new HighScores().Timed[0] = new HighScore { Player = "Kept", Score = 123 };

            // There is no file in the new folder, so Load keeps the mark and reports no storage
            // failure.
            HighScores.Load();

            Assert.NotNull(HighScores.Device);
            Assert.Equal("Kept", new HighScores().Timed[0].Player);
            Assert.False(HighScores.StorageFailure);
        }
    }

    public class GamePlayTests
    {
        static int ChimesLeft
        {
            // Reads the private static chimeCount, which the chime test shows counting down from
            // 3.
            get { return (int)typeof(cGamePlay).GetField("chimeCount", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
        }

        static GameTime Step(double milliseconds)
        {
            // Only the elapsed time matters here; the total time stays zero.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        [Fact]
        public void Initialize_SetsLivesClockAndPacePerMode()
        {
            // Leftovers from an earlier game, which Initialize must clear.
            cGamePlay.Score = 900;
            cGamePlay.ComboCount = 4;

            cGamePlay.Initialize(eGameType.Standard);
            // Endurance starts with three lives, a drop delay of 850, a UFO speed of 130, score 0,
            // combo 1 and the game not over.
            Assert.Equal(new object[] { 3, 850, 130f, 0, 1, false }, new object[] { cGamePlay.Lives, cGamePlay.CowDropDelay, cGamePlay.UFOVelocity.X, cGamePlay.Score, cGamePlay.ComboCount, cGamePlay.GameOver });
            // Endurance has no real time limit: its maximum span is over 300 days.
            Assert.True(cGamePlay.MaxTimeSpan > TimeSpan.FromDays(300));

            cGamePlay.Initialize(eGameType.StandardHardcore);
            Assert.Equal(1, cGamePlay.Lives);

            cGamePlay.Initialize(eGameType.Timed);
            Assert.Equal(TimeSpan.FromMinutes(2), cGamePlay.MaxTimeSpan);

            cGamePlay.Initialize(eGameType.TimedHardcore);
            // Time Attack Hardcore starts faster, with a delay of 450 and a speed of 500, and has
            // 999999 lives, so only the clock ends it.
            Assert.Equal(new object[] { 999999, 450, 500f }, new object[] { cGamePlay.Lives, cGamePlay.CowDropDelay, cGamePlay.UFOVelocity.X });
            Assert.Equal(TimeSpan.FromMinutes(2), cGamePlay.MaxTimeSpan);
        }

        [Fact]
        public void ScoreCatch_APowerCowRaisesTheComboBeforeTheCatchScores()
        {
            cGamePlay.Initialize(eGameType.Standard);

            // Trace: a plain catch scores 1000×1; a power cow raises the combo to 2 and then
            // scores 2000; another raises it to 3 and scores 3000; a plain catch keeps 3 and
            // scores 3000. That makes 9000 in total, with four cows caught, two of them power
            // cows.
            Assert.Equal(1000, cGamePlay.ScoreCatch(false));
            Assert.Equal(2000, cGamePlay.ScoreCatch(true));
            Assert.Equal(3000, cGamePlay.ScoreCatch(true));
            Assert.Equal(3000, cGamePlay.ScoreCatch(false));

            Assert.Equal(9000, cGamePlay.Score);
            Assert.Equal(new[] { 3, 3, 4, 2 }, new[] { cGamePlay.ComboCount, cGamePlay.HighestMultiplier, cGamePlay.TotalCowsCaught, cGamePlay.TotalPowerCowsCaught });
        }

        [Fact]
        public void ScoreMiss_ResetsTheComboAndOnlyTimedModesThrowBackThePace()
        {
            cGamePlay.Initialize(eGameType.Standard);
            cGamePlay.ScoreCatch(true);
            cGamePlay.CowDropDelay = 300;
            // In Endurance, a miss sets the combo from 2 back to 1, costs a life (3 to 2) and
            // leaves the drop delay at 300.
            cGamePlay.ScoreMiss();
            Assert.Equal(new[] { 1, 2, 300 }, new[] { cGamePlay.ComboCount, cGamePlay.Lives, cGamePlay.CowDropDelay });

            cGamePlay.Initialize(eGameType.Timed);
            cGamePlay.CowDropDelay = 300;
            cGamePlay.UFOVelocity = new Vector2(900, 0);
            // In Time Attack, a miss puts the drop delay and the UFO speed back to the mode's
            // starting 850 and 130.
            cGamePlay.ScoreMiss();
            Assert.Equal(new object[] { 850, 130f }, new object[] { cGamePlay.CowDropDelay, cGamePlay.UFOVelocity.X });

            cGamePlay.Initialize(eGameType.TimedHardcore);
            cGamePlay.CowDropDelay = 300;
            cGamePlay.ScoreMiss();
            Assert.Equal(new object[] { 450, 500f }, new object[] { cGamePlay.CowDropDelay, cGamePlay.UFOVelocity.X });
        }

        [Fact]
        public void GameOver_ComesWithTheLastLifeInEnduranceAndWithTheClockInTimeAttack()
        {
            // An audio manager is set for cGamePlay before Update runs.
            cGamePlay.AudioManager = new cAudioManager();

            cGamePlay.Initialize(eGameType.StandardHardcore);
            cGamePlay.Update(Step(16));
            Assert.False(cGamePlay.GameOver);
            // With one life, the miss takes it, and the next Update sets GameOver.
            cGamePlay.ScoreMiss();
            cGamePlay.Update(Step(16));
            Assert.True(cGamePlay.GameOver);

            cGamePlay.Initialize(eGameType.Timed);
            // Lives are 0 but play goes on, since the clock ends Time Attack. With 10 ms left, the
            // first 16 ms step takes the clock past its end, yet GameOver only turns true on the
            // following Update.
            cGamePlay.Lives = 0;
            cGamePlay.ElapsedTimeSpan = cGamePlay.MaxTimeSpan - TimeSpan.FromMilliseconds(10);
            cGamePlay.Update(Step(16));
            Assert.False(cGamePlay.GameOver);
            cGamePlay.Update(Step(16));
            Assert.True(cGamePlay.GameOver);
        }

        [Fact]
        public void Ramps_StepWithPlayAndStopAtTheirCaps()
        {
            cGamePlay.Initialize(eGameType.Standard);
            // After 900 ms, the drop delay has stepped once, from 850 to 845; after 1400 ms in
            // all, the UFO speed has stepped from 130 to 150.
            cGamePlay.Update(Step(900));
            Assert.Equal(845, cGamePlay.CowDropDelay);
            cGamePlay.Update(Step(500));
            Assert.Equal(150f, cGamePlay.UFOVelocity.X);

            for (int i = 0; i < 1000; i++)
                cGamePlay.Update(Step(999));
            // After about 1000 seconds of play, Endurance reaches its caps: a drop delay of 130
            // and a UFO speed of 4000.
            Assert.Equal(130, cGamePlay.CowDropDelay);
            Assert.Equal(4000f, cGamePlay.UFOVelocity.X);

            // An audio manager is set before the Time Attack loop, which runs well past the
            // two-minute clock; that mode caps at a delay of 160 and a speed of 2100.
            cGamePlay.AudioManager = new cAudioManager();
            cGamePlay.Initialize(eGameType.Timed);
            for (int i = 0; i < 1000; i++)
                cGamePlay.Update(Step(999));
            Assert.Equal(160, cGamePlay.CowDropDelay);
            Assert.Equal(2100f, cGamePlay.UFOVelocity.X);
        }

        [Fact]
        public void Chimes_SoundOnceEachAtThreeTwoAndOneSecondsLeft()
        {
            cAudioManager audio = new cAudioManager();
            cGamePlay.AudioManager = audio;
            cGamePlay.Initialize(eGameType.TimedHardcore);
            // 3.5 seconds left. One chime sounds as each of 3, 2 and 1 seconds left is crossed,
            // and chimeCount drops by one each time; the first reading is still 3, because 3.1
            // seconds has not yet crossed 3.
            cGamePlay.ElapsedTimeSpan = cGamePlay.MaxTimeSpan - TimeSpan.FromSeconds(3.5);

            int[] left = new int[8];
            for (int i = 0; i < left.Length; i++)
            {
                cGamePlay.Update(Step(400));
                left[i] = ChimesLeft;
            }

            // 3.1, 2.7, 2.3, 1.9, 1.5, 1.1, 0.7 and 0.3 seconds left.
            Assert.Equal(new[] { 3, 2, 2, 1, 1, 1, 0, 0 }, left);
            // The last sound cue played is the chime.
            Assert.Equal("chime", GameDriver.Private<Microsoft.Xna.Framework.Audio.Cue>(audio, "sfxCue").Name);
        }
    }

    public class UtilityTests
    {
        [Fact]
        public void IsCollision_CountsTouchingEdgesButNotAGap()
        {
            Vector2 size = new Vector2(10, 10);

            // Boxes from 0 to 10 and from 10 to 20 meet at a corner and count as colliding; half a
            // pixel apart on either axis, they do not.
            Assert.True(cUtility.IsCollision(Vector2.Zero, size, new Vector2(10, 10), size));
            Assert.False(cUtility.IsCollision(Vector2.Zero, size, new Vector2(10.5f, 0), size));
            Assert.False(cUtility.IsCollision(Vector2.Zero, size, new Vector2(0, -10.5f), size));
        }

        [Fact]
        public void RandomRange_IncludesBothEnds()
        {
            // With 2000 draws, every value in the range is all but sure to appear, and the upper
            // bound 3 is among them.
            int[] draws = Enumerable.Range(0, 2000).Select(i => cUtility.RandomRange(1, 3)).Distinct().OrderBy(value => value).ToArray();

            Assert.Equal(new[] { 1, 2, 3 }, draws);
        }
    }

    public class InputStateTests
    {
        [Fact]
        public void AHeldKeyIsNotANewPress()
        {
            InputState input = new InputState();
            PlayerIndex player;
            // Enter down now and up in the last state is a select; held down in both states, it is
            // not.
            input.CurrentKeyboardStates[0] = new KeyboardState(Keys.Enter);
            Assert.True(input.IsMenuSelect(PlayerIndex.One, out player));

            input.LastKeyboardStates[0] = new KeyboardState(Keys.Enter);
            Assert.False(input.IsMenuSelect(PlayerIndex.One, out player));
        }

        [Fact]
        public void ANullControllingPlayerTakesAnyPadAndTellsWhichPressed()
        {
            InputState input = new InputState();
            PlayerIndex player;
            // Only pad three has B down.
            input.CurrentGamePadStates[2] = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(Buttons.B), new GamePadDPad());

            // With a null controlling player, any pad counts and the out parameter names pad
            // three; asking for player one ignores that pad.
            Assert.True(input.IsMenuCancel(null, out player));
            Assert.Equal(PlayerIndex.Three, player);
            Assert.False(input.IsMenuCancel(PlayerIndex.One, out player));
            Assert.True(input.IsMenuCancel(PlayerIndex.Three, out player));
        }
    }

    public class CatcherTests
    {
        [Fact]
        public void TheStickTiltedAlikeMovesTheCatcherAlikeEitherWay()
        {
            // A stick tilted half left moves the catcher 5 pixels, from 500 to 495, and half right
            // moves it back by the same 5.
            cCatcher catcher = new cCatcher { Position = new Vector2(500, 590), Size = new Vector2(160, 72), AllowedArea = new Rectangle(40, 0, 1190, 720) };
            InputState input = new InputState();

            input.CurrentGamePadStates[0] = new GamePadState(new GamePadThumbSticks(new Vector2(-0.5f, 0), Vector2.Zero), new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
            catcher.ControlCatcher(input, 0);
            Assert.Equal(495f, catcher.Position.X);

            input.CurrentGamePadStates[0] = new GamePadState(new GamePadThumbSticks(new Vector2(0.5f, 0), Vector2.Zero), new GamePadTriggers(), new GamePadButtons(), new GamePadDPad());
            catcher.ControlCatcher(input, 0);
            Assert.Equal(500f, catcher.Position.X);
        }
    }

    public class ScreenTests
    {
        /// <summary>
        /// A bare screen with set transition times, so its states can be stepped by hand.
        /// </summary>
        class ProbeScreen : GameScreen
        {
            public ProbeScreen(double onSeconds, double offSeconds)
            {
                TransitionOnTime = TimeSpan.FromSeconds(onSeconds);
                TransitionOffTime = TimeSpan.FromSeconds(offSeconds);
            }
        }

        /// <summary>
        /// Each hand-made step is a quarter second of elapsed time.
        /// </summary>
        static readonly GameTime quarterSecond = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.25));

        [Fact]
        public void Transitions_SlideOnGoHiddenWhenCoveredAndExit()
        {
            // The driver is only needed for its ScreenManager, which AddScreen uses.
            using (GameDriver driver = new GameDriver())
            {
                ProbeScreen screen = new ProbeScreen(0.5, 0.5);
                driver.Screens.AddScreen(screen, null);

                // After half of the 0.5-second transition on, alpha is 127 of 255 and the state is
                // still TransitionOn, yet the screen is already active.
                screen.Update(quarterSecond, false, false);
                Assert.Equal(ScreenState.TransitionOn, screen.ScreenState);
                Assert.Equal(127, screen.TransitionAlpha);
                Assert.True(screen.IsActive);
                screen.Update(quarterSecond, false, false);
                Assert.Equal(ScreenState.Active, screen.ScreenState);
                Assert.Equal(255, screen.TransitionAlpha);
                // With the second flag set, the screen stops being active.
                screen.Update(quarterSecond, true, false);
                Assert.False(screen.IsActive);

                // With the third flag set, the screen transitions off over 0.5 seconds and is
                // Hidden after two quarter-second steps.
                screen.Update(quarterSecond, false, true);
                Assert.Equal(ScreenState.TransitionOff, screen.ScreenState);
                screen.Update(quarterSecond, false, true);
                Assert.Equal(ScreenState.Hidden, screen.ScreenState);

                // The screen is already fully off, so it leaves the manager on the next Update
                // after ExitScreen.
                screen.ExitScreen();
                Assert.True(screen.IsExiting);
                screen.Update(quarterSecond, false, false);
                Assert.DoesNotContain(screen, driver.Screens.GetScreens());

                // With a zero off time, ExitScreen removes the screen at once, without any Update.
                ProbeScreen quick = new ProbeScreen(0.5, 0);
                driver.Screens.AddScreen(quick, null);
                quick.ExitScreen();
                Assert.DoesNotContain(quick, driver.Screens.GetScreens());
            }
        }

        [Fact]
        public void Menus_WrapRoundAtBothEnds()
        {
            // Trial mode is off so that the game type screen opens on entry 0, as the other menus
            // do, instead of on Time Attack.
            Guide.IsTrialMode = false;
            try
            {
                InputState up = new InputState();
                up.CurrentKeyboardStates[0] = new KeyboardState(Keys.Up);
                InputState down = new InputState();
                down.CurrentKeyboardStates[0] = new KeyboardState(Keys.Down);

                // Each menu starts on entry 0 with an empty last state, so each key is a new
                // press: Up wraps to the last index, and Down wraps back to 0.
                foreach (GameScreen menu in new GameScreen[] { new MainMenuScreen(), new GameTypeScreen(), new HighScoreScreen() })
                {
                    int last = GameDriver.Private<System.Collections.IList>(menu, "menuEntries").Count - 1;
                    menu.HandleInput(up);
                    Assert.Equal(last, GameDriver.Private<int>(menu, "selectedEntry"));
                    menu.HandleInput(down);
                    Assert.Equal(0, GameDriver.Private<int>(menu, "selectedEntry"));
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }
    }
}
