/*
 * Runs one shared gamepad rumble timer held in static state. DoMissRumble starts full vibration
 * for 250 ms. Update counts that time down and stops the motors when it runs out. ClearRumble
 * stops them at once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{
    class cRumble
    {
        static TimeSpan rumbleTime = TimeSpan.Zero;
        static bool enabled = false;

        public static void Update(GameTime gameTime, PlayerIndex playerIndex)
        {
            if (enabled)
            {
                // Vibration stops one Update after the time reaches zero or below. With 100 ms
                // frames, 250 goes to 150, then 50, then -50, and the fourth Update switches it
                // off.
                if(rumbleTime > TimeSpan.Zero)
                    rumbleTime -= gameTime.ElapsedGameTime;
                else
                {
                    enabled = false;
                    rumbleTime = TimeSpan.Zero;
                    GamePad.SetVibration(playerIndex, 0, 0);
                }
            }
        }

        public static void ClearRumble(PlayerIndex playerIndex)
        {
            GamePad.SetVibration(playerIndex, 0 , 0);
            enabled = false;
            rumbleTime = TimeSpan.Zero;
        }
        public static void DoMissRumble(PlayerIndex playerIndex)
        {
            rumbleTime = new TimeSpan(0, 0, 0, 0, 250);
            enabled = true;
            GamePad.SetVibration(playerIndex, 1, 1);
        }


    }
}
