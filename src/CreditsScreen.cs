/*
 * Credits screen that only passes the title "Credits" to CreditsMenuScreen.
 */
using Microsoft.Xna.Framework;

namespace CowCatch
{
    class CreditsScreen : CreditsMenuScreen
    {
        public CreditsScreen() 
            : base("Credits") { }
    }
}
