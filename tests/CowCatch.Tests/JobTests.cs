/*
 * Drives the whole game through GameDriver, with one xUnit fact per job a player meets: start-up,
 * menus, trial locks, purchase, loading, play, pause, game over, high scores, options,
 * instructions, credits, exit, saved scores and profiles. Most tests first call FreshStorage, so
 * any save file lands in a new temporary folder. They then build a GameDriver inside a using
 * block, so its Dispose clears the held keys and resets the OpenAL state before the next game
 * starts. The helpers walk the menus by key presses alone, and QuitToMainMenu backs out through
 * the pause menu and its confirmation. Tests that change shared static state, such as trial mode,
 * signed-in gamers or the player name, set it back afterwards, because the tests run one at a time
 * but share those statics.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace CowCatch.Tests
{
    /// <summary>
    /// One test for each job in the jobs list, run in the started game as a player runs it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Lists the screen types in GetScreens order, so a test can compare the whole stack at
        /// once; the last type is the top screen, as Top uses Last().
        /// </summary>
        static Type[] Types(GameDriver driver)
        {
            return driver.Screens.GetScreens().Select(screen => screen.GetType()).ToArray();
        }

        /// <summary>
        /// Needs a new game still on the logo or the start screen, because StartToMainMenu first
        /// waits for GameStartScreen to become active.
        /// </summary>
        static GameplayScreen StartTimeAttack(GameDriver driver)
        {
            driver.StartToMainMenu();
            return StartTimeAttackFromMenu(driver);
        }

        /// <summary>
        /// From the main menu: Play Game, then Time Attack, where the trial selection starts.
        /// </summary>
        static GameplayScreen StartTimeAttackFromMenu(GameDriver driver)
        {
            // Enter on the main menu's first entry opens the game type screen. The second Enter
            // takes that screen's preselected entry, which the trial test below shows is Time
            // Attack at index 2.
            driver.Press(Keys.Enter);
            driver.UntilActive<GameTypeScreen>();
            driver.Press(Keys.Enter);
            // Checks the type only, not Active, so this returns as soon as gameplay replaces the
            // loading screen, even while it is still transitioning on.
            driver.Until(() => driver.Top is GameplayScreen);
            return (GameplayScreen)driver.Top;
        }

        /// <summary>
        /// Steers the catcher with Left and Right under the lowest falling cow until one is caught.
        /// </summary>
        static void CatchACow(GameDriver driver, GameplayScreen play)
        {
            // The list reference is fetched once, before the loop; the lambda then reads it on
            // every pass to find the falling cows.
            List<cSprite> cows = GameDriver.Private<List<cSprite>>(GameDriver.Private<cCows>(play, "cows"), "cows");
            cCatcher catcher = GameDriver.Private<cCatcher>(play, "catcher");
            // The count before steering; any increase ends the loop, whether the cow caught was a
            // power cow or a plain one.
            int caught = cGamePlay.TotalCowsCaught;

            driver.Until(() =>
            {
                // Lowest on screen means the largest Y, since Y grows downward; with no cows, the
                // offset stays 0 and no key is held.
                cSprite lowest = cows.OrderByDescending(cow => cow.Position.Y).FirstOrDefault();
                // Compares centres: the cow's centre X minus the catcher's centre shifted 20
                // right. Example: a cow at X 600 with width 60 has centre 630, and a catcher at
                // 500 with width 160 gives 500+20+80 = 600. The offset of 30 is inside the ±35
                // dead band, so no key is pressed.
                float offset = lowest == null ? 0 : lowest.Position.X + lowest.Size.X / 2 - (catcher.Position.X + 20 + catcher.Size.X / 2);
                // Hold runs one frame with the key down, and Until then runs another frame itself,
                // so each pass steers for one frame out of two.
                if (offset < -35)
                    driver.Hold(Keys.Left, 1);
                else if (offset > 35)
                    driver.Hold(Keys.Right, 1);
                // The 1200 cap is twice Until's default, to leave time for cows to fall and for
                // the catcher to reach one.
                return cGamePlay.TotalCowsCaught > caught;
            }, 1200);
        }

        /// <summary>
        /// Needs gameplay on top. Escape opens the pause menu, and Down then Enter picks its second
        /// entry, which asks for confirmation in a message box; Enter there accepts and returns to
        /// the main menu.
        /// </summary>
        static void QuitToMainMenu(GameDriver driver)
        {
            driver.Press(Keys.Escape);
            driver.UntilActive<PauseMenuScreen>();
            driver.Press(Keys.Down, Keys.Enter);
            driver.UntilActive<MessageBoxScreen>();
            driver.Press(Keys.Enter);
            driver.UntilActive<MainMenuScreen>();
        }

        [Fact]
        public void Start_ShowsTheLogoThenTheStartScreenWhoseSelectLoadsScoresAndUncoversTheMainMenu()
        {
            // This test sets its own start state: no storage device is chosen, and the Standard
            // table is a new ten-slot array. The 10000 checked later therefore has to come back
            // into the table during the start screen's select.
            GameDriver.FreshStorage();
            HighScores.Device = null;
            // HighScores instances share one set of tables, as the later reads through new
            // HighScores() rely on.
            new HighScores().Standard = new HighScore[10];
            using (GameDriver driver = new GameDriver())
            {
                // The game runs at 1280 by 720, checked both in the device viewport and in the
                // window's client area.
                Assert.Equal(new Rectangle(0, 0, 1280, 720), driver.Game.GraphicsDevice.Viewport.Bounds);
                Assert.Equal(1280, driver.Game.Window.ClientBounds.Width);
                Assert.IsType<LogoScreen>(driver.Top);
                // Menu music starts under the logo, before any key is pressed.
                Assert.Equal("menumusic", driver.MusicCue.Name);

                // The logo's stay is measured in real time with a stopwatch, not in frames, and
                // must last at least three seconds.
                Stopwatch clock = Stopwatch.StartNew();
                driver.UntilActive<GameStartScreen>();
                Assert.True(clock.Elapsed.TotalSeconds >= 3.0, "the logo left after " + clock.Elapsed);
                // No device is chosen while the logo and the start screen run; the select on the
                // start screen is what chooses it.
                Assert.Null(HighScores.Device);

                driver.Press(Keys.Enter);
                driver.UntilActive<MainMenuScreen>();

                Assert.NotNull(HighScores.Device);
                Assert.Equal(10000, new HighScores().Standard[0].Score);
                // After the select, only the background and the main menu remain on the stack.
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, Types(driver));
                // By now the background screen has clouds in its private sprite list.
                cClouds clouds = GameDriver.Private<cClouds>(driver.Find<BackgroundScreen>(), "clouds");
                Assert.NotEmpty(GameDriver.Private<List<cSprite>>(clouds, "clouds"));
            }
        }

        [Fact]
        public void Menus_MoveWrapSelectAndCancel()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                MainMenuScreen menu = driver.StartToMainMenu();
                // Help icons show while the main menu is on top and are hidden once a message box
                // covers it.
                Assert.True(menu.ShowHelpIcons);

                // Up from Play Game wraps to Exit, whose select asks to leave.
                driver.Press(Keys.Up, Keys.Space);
                MessageBoxScreen box = driver.UntilActive<MessageBoxScreen>();
                Assert.Equal("Return to the Dashboard?", driver.Message(box));
                Assert.False(menu.ShowHelpIcons);

                // Escape cancels the message box and uncovers the menu.
                driver.Press(Keys.Escape);
                driver.UntilActive<MainMenuScreen>();

                // Down from Exit wraps to Play Game.
                driver.Press(Keys.Down, Keys.Enter);
                driver.UntilActive<GameTypeScreen>();
                driver.Press(Keys.Escape);
                driver.UntilActive<MainMenuScreen>();
                // Neither the cancel nor the round trip through Play Game ended the game.
                Assert.False(driver.Exited);
            }
        }

        [Fact]
        public void GameType_TrialStartsOnTimeAttackAndLocksTheOtherModes()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                driver.Press(Keys.Enter);
                GameTypeScreen screen = driver.UntilActive<GameTypeScreen>();

                // Read from the private entry list. While the trial is on, every mode except Time
                // Attack is locked, and the screen opens on index 2, the one unlocked entry.
                List<MenuEntry> entries = GameDriver.Private<List<MenuEntry>>(screen, "menuEntries");
                Assert.Equal(new[] { "Endurance", "Endurance Hardcore", "Time Attack", "Time Attack Hardcore" }, entries.Select(entry => entry.Text));
                Assert.Equal(new[] { true, true, false, true }, entries.Select(entry => entry.IsLocked));
                Assert.Equal(2, GameDriver.Private<int>(screen, "selectedEntry"));

                // Down moves to Time Attack Hardcore, which is locked, so Enter shows a purchase
                // prompt instead of starting a game.
                driver.Press(Keys.Down, Keys.Enter);
                MessageBoxScreen box = driver.UntilActive<MessageBoxScreen>();
                Assert.True(box.ShowPurchaseButton);
                Assert.Contains("full version", driver.Message(box));

                driver.Press(Keys.Escape);
                driver.UntilActive<GameTypeScreen>();
                // Back on the game type screen, Up returns to Time Attack and Enter starts it.
                driver.Press(Keys.Up, Keys.Enter);
                driver.Until(() => driver.Top is GameplayScreen);
                Assert.Equal(eGameType.Timed, cGamePlay.GameType);
            }
        }

        [Fact]
        public void Purchase_AsksToSignInUnlessAProfileMayBuy()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // X on the main menu asks to buy; with no one signed in, it shows the sign-in
                // message instead.
                driver.Press(Keys.X);
                MessageBoxScreen box = driver.UntilActive<MessageBoxScreen>();
                Assert.StartsWith("You must be signed in with an Xbox Live enabled profile", driver.Message(box));
                driver.Press(Keys.Escape);
                driver.UntilActive<MainMenuScreen>();

                // With player one signed in, X adds one marketplace request through Guide and
                // opens no screen, and the game stays in trial mode.
                SignedInGamer.SignIn(PlayerIndex.One, "Buyer");
                try
                {
                    int requests = Guide.MarketplaceRequests;
                    driver.Press(Keys.X);
                    Assert.Equal(requests + 1, Guide.MarketplaceRequests);
                    Assert.IsType<MainMenuScreen>(driver.Top);
                    Assert.True(Guide.IsTrialMode);
                }
                finally
                {
                    // Signed out in finally, so later tests start with no one signed in even if an
                    // assert fails.
                    SignedInGamer.SignOut(PlayerIndex.One);
                }
            }
        }

        [Fact]
        public void Loading_ExitsEveryScreenThenAddsTheNewOnesWithTheControllingPlayer()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                driver.Press(Keys.Enter);
                driver.UntilActive<GameTypeScreen>();
                // Held for one frame with no up-frame after it, so the checks below see the very
                // frame in which the loading screen was added.
                driver.Hold(Keys.Enter, 1);

                Assert.IsType<LoadingScreen>(driver.Top);
                // At that frame, every other screen has only been marked as exiting and is still
                // on the stack.
                Assert.All(driver.Screens.GetScreens().Where(screen => !(screen is LoadingScreen)), screen => Assert.True(screen.IsExiting));

                driver.Until(() => driver.Top is GameplayScreen);
                // Once gameplay is on top, the background and the menus are gone and it is the
                // only screen.
                Assert.Equal(new[] { typeof(GameplayScreen) }, Types(driver));
                // The player who pressed Enter, here player one through the keyboard, becomes the
                // controlling player.
                Assert.Equal(PlayerIndex.One, driver.Top.ControllingPlayer);
            }
        }

        [Fact]
        public void Play_ACatchScoresTimesTheComboAndAMissResetsIt()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                GameplayScreen play = StartTimeAttack(driver);
                // The score before the catch. A catch adds 1000 times the combo in force after the
                // catch, so the assert holds whether the cow was plain or a power cow.
                int score = cGamePlay.Score;
                CatchACow(driver, play);
                Assert.Equal(score + 1000 * cGamePlay.ComboCount, cGamePlay.Score);

                int lives = cGamePlay.Lives;
                // No keys are pressed now; the test waits up to 1800 frames for a cow to be missed
                // and cost a life.
                driver.Until(() => cGamePlay.Lives < lives, 1800);
                // A miss puts the combo back to 1 and plays the explosion cue.
                Assert.Equal(1, cGamePlay.ComboCount);
                Assert.Equal("explosion", GameDriver.Private<Microsoft.Xna.Framework.Audio.Cue>(driver.Audio, "sfxCue").Name);
            }
        }

        [Fact]
        public void Play_TheModesBehindTheTrialStartWhenPaid()
        {
            GameDriver.FreshStorage();
            // The trial is switched off for this test and back on in finally, because the other
            // tests expect the trial.
            Guide.IsTrialMode = false;
            try
            {
                using (GameDriver driver = new GameDriver())
                {
                    driver.StartToMainMenu();
                    // Each tuple holds the number of Down presses, the mode they reach and its
                    // starting lives: three, one, or 999999 for Time Attack Hardcore. Counting
                    // from entry 0 shows that when the game is paid, the game type screen opens on
                    // its first entry.
                    foreach (var mode in new[] { Tuple.Create(0, eGameType.Standard, 3), Tuple.Create(1, eGameType.StandardHardcore, 1), Tuple.Create(3, eGameType.TimedHardcore, 999999) })
                    {
                        driver.Press(Keys.Enter);
                        driver.UntilActive<GameTypeScreen>();
                        for (int i = 0; i < mode.Item1; i++)
                            driver.Press(Keys.Down);
                        driver.Press(Keys.Enter);
                        driver.Until(() => driver.Top is GameplayScreen);
                        Assert.Equal(mode.Item2, cGamePlay.GameType);
                        Assert.Equal(mode.Item3, cGamePlay.Lives);
                        // Back to the main menu, so the next mode is reached the same way.
                        QuitToMainMenu(driver);
                    }
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void Pause_FreezesPlayResumesAndQuitsToTheMainMenu()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                StartTimeAttack(driver);
                driver.Press(Keys.Escape);
                driver.UntilActive<PauseMenuScreen>();
                // ElapsedTimeSpan is static game state, and ten frames under the pause menu leave
                // it unchanged.
                TimeSpan frozen = cGamePlay.ElapsedTimeSpan;
                driver.Frames(10);
                Assert.Equal(frozen, cGamePlay.ElapsedTimeSpan);

                // Enter takes the pause menu's first entry, which resumes play.
                driver.Press(Keys.Enter);
                driver.Until(() => driver.Top is GameplayScreen);
                // Five more frames, so the clock has time to run again after the pause menu is
                // gone.
                driver.Frames(5);
                Assert.True(cGamePlay.ElapsedTimeSpan > frozen);

                QuitToMainMenu(driver);
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, Types(driver));
                // Quitting to the main menu brings the menu music back.
                Assert.Equal("menumusic", driver.MusicCue.Name);

                // A pad that was connected and is gone pauses the game as well.
                StartTimeAttackFromMenu(driver);
                // No pad is attached during the test, so pad one now reads as gone after having
                // been connected; two frames give the game time to add the pause menu.
                driver.Screens.InputState.GamePadWasConnected[0] = true;
                driver.Frames(2);
                Assert.IsType<PauseMenuScreen>(driver.Top);
            }
        }

        [Fact]
        public void GameOver_EntersTheScoreSavesItAndReturnsToTheMainMenu()
        {
            string save = GameDriver.FreshStorage();
            // Init restores the default tables: in Timed, 10000 down to 1000 in steps of 1000, as
            // the list after the insert below shows.
            HighScores.Init();
            using (GameDriver driver = new GameDriver())
            {
                StartTimeAttack(driver);
                cGamePlay.Score = 5500;
                // Half a second before the end of the two-minute Time Attack clock, so the next
                // frames run it out and end the game.
                cGamePlay.ElapsedTimeSpan = cGamePlay.MaxTimeSpan - TimeSpan.FromSeconds(0.5);
                driver.UntilActive<GameSummaryScreen>();

                HighScore[] table = new HighScores().Timed;
                // 5500 ranks between 6000 and 5000 at index 5, and 1000 falls off the end of the
                // table.
                Assert.Equal(new[] { 10000, 9000, 8000, 7000, 6000, 5500, 5000, 4000, 3000, 2000 }, table.Select(entry => entry.Score));
                // The entry carries the default name, Player, since no profile is signed in.
                Assert.Equal("Player", table[5].Player);
                // The save file is written before the summary is left, and the new score can be
                // read in its text.
                Assert.Contains("<Score>5500</Score>", File.ReadAllText(save));

                // Escape leaves the summary and goes straight to the main menu, with the
                // background under it.
                driver.Press(Keys.Escape);
                driver.UntilActive<MainMenuScreen>();
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen) }, Types(driver));
            }
        }

        [Fact]
        public void HighScores_EachModeEntrySwitchesTheTableAndHeading()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // One Down from Play Game reaches High Scores.
                driver.Press(Keys.Down, Keys.Enter);
                HighScoreScreen screen = driver.UntilActive<HighScoreScreen>();
                // The high score screen opens on the Endurance table.
                Assert.Equal("Endurance", GameDriver.Private<string>(screen, "currentMenuEntryText"));

                // Three Downs and Enter choose the fourth mode entry, which switches both the
                // table's game type and its heading.
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                Assert.Equal(eGameType.TimedHardcore, GameDriver.Private<eGameType>(screen, "highScoreGameType"));
                Assert.Equal("Time Attack Hardcore", GameDriver.Private<string>(screen, "currentMenuEntryText"));

                // One more Down reaches the entry after the modes. Enter there leaves the screen,
                // and the heading keeps the last table chosen.
                driver.Press(Keys.Down, Keys.Enter);
                Assert.Equal("Time Attack Hardcore", GameDriver.Private<string>(screen, "currentMenuEntryText"));
                driver.UntilActive<MainMenuScreen>();
            }
        }

        [Fact]
        public void Options_VolumesCycleAndTheStorageDeviceIsChosenAgain()
        {
            string save = GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // Two Downs from Play Game reach Options.
                driver.Press(Keys.Down, Keys.Down, Keys.Enter);
                OptionsMenuScreen options = driver.UntilActive<OptionsMenuScreen>();
                List<MenuEntry> entries = GameDriver.Private<List<MenuEntry>>(options, "menuEntries");

                // The music entry cycles Normal, Soft, Mute and back to Normal, with volumes 1,
                // 0.5 and 0 read from the audio category's private array.
                driver.Press(Keys.Enter);
                Assert.Equal("Music Volume: Soft", entries[0].Text);
                Assert.Equal(0.5f, driver.CategoryVolume("musicCategory"));
                driver.Press(Keys.Enter);
                Assert.Equal(0f, driver.CategoryVolume("musicCategory"));
                driver.Press(Keys.Enter);
                Assert.Equal("Music Volume: Normal", entries[0].Text);
                Assert.Equal(1f, driver.CategoryVolume("musicCategory"));

                driver.Press(Keys.Down, Keys.Enter);
                Assert.Equal("SFX Volume: Soft", entries[1].Text);
                Assert.Equal(0.5f, driver.CategoryVolume("sfxCategory"));

                // Opened again, Options shows the level set and cycles on from it.
                driver.Press(Keys.Escape);
                driver.UntilActive<MainMenuScreen>();
                // The main menu kept Options selected, so Enter alone opens it again.
                driver.Press(Keys.Enter);
                entries = GameDriver.Private<List<MenuEntry>>(driver.UntilActive<OptionsMenuScreen>(), "menuEntries");
                // The new screen shows the SFX level set before, and one select moves it on from
                // Soft to Mute.
                Assert.Equal("SFX Volume: Soft", entries[1].Text);
                driver.Press(Keys.Down, Keys.Enter);
                Assert.Equal("SFX Volume: Mute", entries[1].Text);

                // The saved table comes back, and a changed one in memory is reset.
                new HighScores().UpdateHighScores(eGameType.Standard, 20000);
                // UpdateHighScores writes the save file at once.
                Assert.True(File.Exists(save));
                // The table in memory is changed and the device dropped, so only a read of the
                // file can bring 20000 back.
                new HighScores().Standard[0].Score = 1;
                HighScores.Device = null;
                // Down reaches the third entry; selecting it chooses a device again and restores
                // the saved table.
                driver.Press(Keys.Down, Keys.Enter);
                Assert.NotNull(HighScores.Device);
                Assert.Equal(20000, new HighScores().Standard[0].Score);

                // The fourth entry leaves Options.
                driver.Press(Keys.Down, Keys.Enter);
                driver.UntilActive<MainMenuScreen>();
            }
        }

        [Fact]
        public void HowToPlay_ShowsTheInstructionsAndAcceptLeaves()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // Three Downs from Play Game reach How to Play.
                driver.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
                driver.UntilActive<InstructionsScreen>();
                driver.Frames(2);
                driver.Press(Keys.Enter);
                driver.UntilActive<MainMenuScreen>();
                // The instructions screen has left the stack, not just been covered.
                Assert.Null(driver.Find<InstructionsScreen>());
            }
        }

        [Fact]
        public void Credits_ShowsThePanelAndCancelLeaves()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // The first Up wraps from Play Game to Exit, and the second reaches Credits, the
                // entry just before Exit.
                driver.Press(Keys.Up, Keys.Up, Keys.Enter);
                driver.UntilActive<CreditsScreen>();
                driver.Press(Keys.Escape);
                driver.UntilActive<MainMenuScreen>();
                Assert.Null(driver.Find<CreditsScreen>());
            }
        }

        [Fact]
        public void Exit_AsksFirstAndAcceptEndsTheGame()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // Escape on the main menu asks before leaving, and cancelling that question keeps
                // the game running.
                driver.Press(Keys.Escape);
                driver.UntilActive<MessageBoxScreen>();
                driver.Press(Keys.Escape);
                driver.UntilActive<MainMenuScreen>();
                Assert.False(driver.Exited);

                driver.Press(Keys.Escape);
                driver.UntilActive<MessageBoxScreen>();
                // Accepting raises Game.Exiting, which the driver records in Exited, and the music
                // is stopped.
                driver.Press(Keys.Enter);
                Assert.True(driver.Exited);
                Assert.True(driver.MusicCue.IsStopped);
            }
        }

        [Fact]
        public void SavedScores_AreReadBackOnTheNextStart()
        {
            string save = GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // The name stored with the new entry; it is set back to Player at the end of the
                // test.
                cGamePlay.Player = "Saver";
                new HighScores().UpdateHighScores(eGameType.Timed, 5500);
            }
            // The first game has been disposed, but its save file is still on disk.
            Assert.True(File.Exists(save));

            // Init resets the tables in memory, so the second game can only show Saver by reading
            // the file during start-up.
            HighScores.Init();
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                // 5500 again ranks sixth, at index 5 of the default Timed table.
                HighScore entry = new HighScores().Timed[5];
                Assert.Equal("Saver", entry.Player);
                Assert.Equal(5500, entry.Score);
            }
            cGamePlay.Player = "Player";
        }

        [Fact]
        public void Profiles_SignInDuringPlayNamesThePlayerAndSignOutResetsIt()
        {
            GameDriver.FreshStorage();
            using (GameDriver driver = new GameDriver())
            {
                StartTimeAttack(driver);
                try
                {
                    // Signing in a gamer as player two leaves the name unchanged; only player
                    // one's profile names the player.
                    SignedInGamer.SignIn(PlayerIndex.Two, "Someone");
                    Assert.Equal("Player", cGamePlay.Player);
                    SignedInGamer.SignIn(PlayerIndex.One, "Cowboy");
                    Assert.Equal("Cowboy", cGamePlay.Player);
                }
                finally
                {
                    SignedInGamer.SignOut(PlayerIndex.One);
                    SignedInGamer.SignOut(PlayerIndex.Two);
                }
                // Signing out player one sets the name back to Player.
                Assert.Equal("Player", cGamePlay.Player);
            }
        }
    }
}
