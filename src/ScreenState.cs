using Microsoft.Xna.Framework;

namespace CowCatch
{
    /// <summary>
    /// Describes the transition state of a screen.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// Order follows a screen's life: sliding on, shown, sliding off, gone.
        /// </summary>
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
