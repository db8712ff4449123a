/*
 * Names seven power-up colours, each valued at a distinct single bit from 1 to 64.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CowCatch
{
    public enum ePowerUp
    {
        LightBlue = 1,
        Red = 2,
        Orange = 4,
        Green = 8,
        DarkBlue = 16,
        Purple = 32,
        Yellow = 64
    }
}
