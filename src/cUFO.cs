/*
 * Moves a UFO sprite by cGamePlay.UFOVelocity times the frame's seconds times Direction. It
 * reverses when a random draw equals 1 or when the step would leave AllowedArea.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace CowCatch
{
    class cUFO : cSprite
    {

        public void Update(GameTime GameTimeIn)
        {
            Vector2 move = cGamePlay.UFOVelocity * (float)GameTimeIn.ElapsedGameTime.TotalSeconds;
            int Change = cUtility.RandomRange(0, 50);
            if (Change == 1)
            {
                Direction *= -1;
            }
            // Only X is checked, and the right limit subtracts Size.X so the whole sprite stays
            // inside. On a hit, Direction flips and the step is taken the other way.
            if (Position.X + (move.X * Direction) > AllowedArea.Right - Size.X)
            {
                Direction *= -1;
                Position += Direction*move;
                return;
            }
            else if(Position.X + (move.X*Direction) < AllowedArea.Left)
            {
                Direction *= -1;
                Position += Direction * move;
                return;
            }

            Position += move*Direction;
        }
    }
}
