using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CowCatch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

// One game at a time: the screens, the game state and the stand-ins are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CowCatch.Tests
{
    /// <summary>
    /// Runs the real CowCatchGame frame by frame under Xvfb and presses keys as a player would:
    /// a key is added to the keyboard state that MonoGame's SDL platform keeps, so the game's own
    /// InputState reads it and the ScreenManager routes it.
    /// </summary>
    sealed class GameDriver : IDisposable
    {
        /// <summary>
        /// The keys held down now; each game's platform makes its own list.
        /// </summary>
        static List<Keys> Keyboard
        {
            get
            {
                return (List<Keys>)typeof(Microsoft.Xna.Framework.Input.Keyboard)
                    .GetField("_keys", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            }
        }

        public readonly CowCatchGame Game;
        public readonly ScreenManager Screens;
        public bool Exited;

        public GameDriver()
        {
            Game = new CowCatchGame();
            Game.Exiting += (sender, e) => Exited = true;
            Screens = Game.Components.OfType<ScreenManager>().Single();
            Game.RunOneFrame();
        }

        public GameScreen Top
        {
            get { return Screens.GetScreens().Last(); }
        }

        public T Find<T>() where T : GameScreen
        {
            return Screens.GetScreens().OfType<T>().SingleOrDefault();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after about ten seconds of play.
        /// </summary>
        public void Until(Func<bool> condition, int maxFrames = 600)
        {
            for (int i = 0; i < maxFrames && !condition(); i++)
                Game.RunOneFrame();
            Assert.True(condition(), "the game never got there; screens: " +
                string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name + " " + s.ScreenState)));
        }

        /// <summary>
        /// Runs until a screen of this type is on top and fully on.
        /// </summary>
        public T UntilActive<T>() where T : GameScreen
        {
            Until(() => Top is T && Top.ScreenState == ScreenState.Active);
            return (T)Top;
        }

        public void Hold(Keys key, int frames)
        {
            Keyboard.Add(key);
            Frames(frames);
            Keyboard.Remove(key);
        }

        /// <summary>
        /// Each key goes down for one frame and up for the next.
        /// </summary>
        public void Press(params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                Hold(key, 1);
                Frames(1);
            }
        }

        /// <summary>
        /// From the studio logo through the start screen to the main menu.
        /// </summary>
        public MainMenuScreen StartToMainMenu()
        {
            UntilActive<GameStartScreen>();
            Press(Keys.Enter);
            return UntilActive<MainMenuScreen>();
        }

        public cAudioManager Audio
        {
            get { return Top.AudioManager; }
        }

        public Cue MusicCue
        {
            get { return Private<Cue>(Audio, "musicCue"); }
        }

        public float CategoryVolume(string field)
        {
            return Private<float[]>(Private<AudioCategory>(Audio, field), "_volume")[0];
        }

        public string Message(MessageBoxScreen box)
        {
            return Private<string>(box, "message");
        }

        /// <summary>
        /// Reads a private field that the game keeps to itself, searching the base classes too.
        /// </summary>
        public static T Private<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Points the storage device at a new empty folder and returns the save file's path.
        /// </summary>
        public static string FreshStorage()
        {
            string home = Path.Combine(Path.GetTempPath(), "cowcatch-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            return Path.Combine(home, "SavedGames", "Cow Catch", "scores.sav");
        }

        public void Dispose()
        {
            Keyboard.Clear();
            Game.Dispose();
            // MonoGame starts OpenAL once a process; after a game is disposed, the next one may
            // start it again.
            FieldInfo state = typeof(SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic);
            state.SetValue(null, Enum.ToObject(state.FieldType, 0));
        }
    }
}
