/*
 * Instructions screen that only passes the title "How to Play" to InstructionsMenuScreen.
 */
using Microsoft.Xna.Framework;

namespace CowCatch
{
    class InstructionsScreen : InstructionsMenuScreen
    {
        public InstructionsScreen() 
            : base("How to Play")
        {
        }
    }
}
