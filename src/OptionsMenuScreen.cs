/*
 * Lets the player cycle the music and sound-effect volume levels, pick a new storage device for
 * high scores, or go back. The volume entries are created with empty text. LoadContent copies the
 * current levels from AudioManager and fills in the labels. Each volume selection advances its
 * local level, writes it to AudioManager, applies it and then rewrites both labels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace CowCatch
{
    // The options menu screen is brought up over the top of the main menu screen.
    // This gives the user a chance to configure the game in various hopefully useful ways.
    class OptionsMenuScreen : MenuScreen
    {
        #region Fields

        MenuEntry musicVolumeMenuEntry;
        MenuEntry SFXVolumeMenuEntry;
        MenuEntry StorageDeviceSelectMenuEntry;
        MenuEntry backMenuEntry;
        /// <summary>
        /// Local copies of the levels shown on the entries. They are read from AudioManager in
        /// LoadContent and written back to it on every selection.
        /// </summary>
        cAudioManager.VolumeLevel musicVolumeLabel;
        cAudioManager.VolumeLevel sfxVolumeLabel;

        #endregion

        #region Initialization

        public OptionsMenuScreen()
            : base("Options")
        {
            musicVolumeMenuEntry = new MenuEntry(string.Empty);
            SFXVolumeMenuEntry = new MenuEntry(string.Empty);
            StorageDeviceSelectMenuEntry = new MenuEntry("Change Storage Device");
            backMenuEntry = new MenuEntry("Back");

            musicVolumeMenuEntry.Selected += MusicVolumeMenuEntrySelected;
            SFXVolumeMenuEntry.Selected += SFXVolumeMenuEntrySelected;
            StorageDeviceSelectMenuEntry.Selected += StorageDeviceSelectMenuEntrySelected;
            // Back reuses the screen's cancel handler, so choosing it has the same effect as
            // pressing cancel.
            backMenuEntry.Selected += OnCancel;
            
            MenuEntries.Add(musicVolumeMenuEntry);
            MenuEntries.Add(SFXVolumeMenuEntry);
            MenuEntries.Add(StorageDeviceSelectMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }

        public override void LoadContent()
        {
            musicVolumeLabel = AudioManager.MusicVolumeLevel;
            sfxVolumeLabel = AudioManager.SFXVolumeLevel;
            SetMenuEntryText();
        }

        #endregion

        void SetMenuEntryText()
        {
            musicVolumeMenuEntry.Text = "Music Volume: " + musicVolumeLabel.ToString();
            SFXVolumeMenuEntry.Text = "SFX Volume: " + sfxVolumeLabel.ToString();
        }

        #region Handle Input
        void MusicVolumeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Each selection advances to the next level. A step past Mute wraps back to Normal, so
            // the cycle goes Normal, Soft, Mute in turn.
            musicVolumeLabel++;
            if (musicVolumeLabel > cAudioManager.VolumeLevel.Mute)
            {
                musicVolumeLabel = cAudioManager.VolumeLevel.Normal;
            }
            AudioManager.MusicVolumeLevel = musicVolumeLabel;

            AudioManager.SetMusicVolume();

            SetMenuEntryText();
        }

        void SFXVolumeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // This uses the same wrap as the music entry. Stepping past Mute returns to Normal,
            // which relies on Mute being the last value of VolumeLevel.
            sfxVolumeLabel++;
            if (sfxVolumeLabel > cAudioManager.VolumeLevel.Mute)
            {
                sfxVolumeLabel = cAudioManager.VolumeLevel.Normal;
            }
            AudioManager.SFXVolumeLevel = sfxVolumeLabel;

            // SetSFXVolume takes no argument, so the new level has to be stored on AudioManager
            // before this call.
            AudioManager.SetSFXVolume();

            SetMenuEntryText();
        }

        void StorageDeviceSelectMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            HighScores.ChangeDevice();
            HighScores.StorageFailure = false;
            HighScores.StorageDeviceChanged = false;
        }

        #endregion
    }
}
