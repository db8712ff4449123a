/*
 * Builds a high-score menu with four mode entries and a Back entry. Choosing a mode entry writes
 * the matching eGameType into the inherited highScoreGameType field, and Back is wired to
 * OnCancel. Both constructors build the same entries in the same order; the one taking a flag also
 * records it in mIsHighScore first. Entry labels come from SetMenuEntryText once the entries
 * exist, and each mode handler calls it again after changing the mode.
 */
using Microsoft.Xna.Framework;

namespace CowCatch
{
    class HighScoreScreen : HighScoreMenuScreen
    {
        // Entries to cycle through the different modes, with permadeath or not.
        MenuEntry standardHighScoreMenuEntry;
        MenuEntry standardHCHighScoreMenuEntry;
        MenuEntry timeAttackHighScoreMenuEntry;
        MenuEntry timeAttackHCHighScoreMenuEntry;
        MenuEntry backMenuEntry;
        /// <summary>
        /// Set only by the flag-taking constructor, so it stays false when the parameterless
        /// constructor is used.
        /// </summary>
        bool mIsHighScore;

        public HighScoreScreen()
            : base("High Scores")
        {
            // Create our menu entries.
            standardHighScoreMenuEntry = new MenuEntry(string.Empty);
            standardHCHighScoreMenuEntry = new MenuEntry(string.Empty);
            timeAttackHighScoreMenuEntry = new MenuEntry(string.Empty);
            timeAttackHCHighScoreMenuEntry = new MenuEntry(string.Empty);
            backMenuEntry = new MenuEntry("Back");

            // Has to run after all four mode entries are constructed, because it writes their Text
            // properties and would hit null fields if called earlier.
            SetMenuEntryText();

            // Hook up menu event handlers.
            standardHighScoreMenuEntry.Selected += StandardHighScoreMenuEntrySelected;
            standardHCHighScoreMenuEntry.Selected += StandardHCHighScoreMenuEntrySelected;
            timeAttackHighScoreMenuEntry.Selected += TimeAttackHighScoreMenuEntrySelected;
            timeAttackHCHighScoreMenuEntry.Selected += TimeAttackHCHighScoreMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(standardHighScoreMenuEntry);
            MenuEntries.Add(standardHCHighScoreMenuEntry);
            MenuEntries.Add(timeAttackHighScoreMenuEntry);
            MenuEntries.Add(timeAttackHCHighScoreMenuEntry);
            MenuEntries.Add(backMenuEntry);

        }

        /// <summary>
        /// Same setup as the parameterless constructor, except that IsHighScoreIn is stored before
        /// the entries are built.
        /// </summary>
        public HighScoreScreen(bool IsHighScoreIn)
            : base("High Scores")
        {
            mIsHighScore = IsHighScoreIn;

            // Create our menu entries.
            standardHighScoreMenuEntry = new MenuEntry(string.Empty);
            standardHCHighScoreMenuEntry = new MenuEntry(string.Empty);
            timeAttackHighScoreMenuEntry = new MenuEntry(string.Empty);
            timeAttackHCHighScoreMenuEntry = new MenuEntry(string.Empty);
            backMenuEntry = new MenuEntry("Back");

            SetMenuEntryText();

            // Hook up menu event handlers.
            standardHighScoreMenuEntry.Selected += StandardHighScoreMenuEntrySelected;
            standardHCHighScoreMenuEntry.Selected += StandardHCHighScoreMenuEntrySelected;
            timeAttackHighScoreMenuEntry.Selected += TimeAttackHighScoreMenuEntrySelected;
            timeAttackHCHighScoreMenuEntry.Selected += TimeAttackHCHighScoreMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;
            
            // Add entries to the menu.
            MenuEntries.Add(standardHighScoreMenuEntry);
            MenuEntries.Add(standardHCHighScoreMenuEntry);
            MenuEntries.Add(timeAttackHighScoreMenuEntry);
            MenuEntries.Add(timeAttackHCHighScoreMenuEntry);
            MenuEntries.Add(backMenuEntry);

        }

        /// <summary>
        /// Fills in the latest values for the high score screen menu text.
        /// </summary>
        void SetMenuEntryText()
        {
            standardHighScoreMenuEntry.Text = "Endurance";
            standardHCHighScoreMenuEntry.Text = "Endurance Hardcore";
            timeAttackHighScoreMenuEntry.Text = "Time Attack";
            timeAttackHCHighScoreMenuEntry.Text = "Time Attack Hardcore";
        }

        /// <summary>
        /// Each mode handler follows this pattern: Endurance maps to Standard, Endurance Hardcore
        /// to StandardHardcore, Time Attack to Timed and Time Attack Hardcore to TimedHardcore, and
        /// then the same fixed labels are rewritten.
        /// </summary>
        void StandardHighScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            highScoreGameType = eGameType.Standard;
            SetMenuEntryText();
        }

        void StandardHCHighScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            highScoreGameType = eGameType.StandardHardcore;
            SetMenuEntryText();
        }

        void TimeAttackHighScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            highScoreGameType = eGameType.Timed;
            SetMenuEntryText();
        }

        void TimeAttackHCHighScoreMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            highScoreGameType = eGameType.TimedHardcore;
            SetMenuEntryText();
        }
    }
}
