/*
 * Wraps an XACT audio engine loaded from fixed content paths. Music and effect cues are fetched by
 * name from the sound bank and played; only the latest cue of each kind is kept, so the Stop
 * methods act on that one. Callers set MusicVolumeLevel or SFXVolumeLevel and then call
 * SetMusicVolume or SetSFXVolume to apply it to the "Music" or "Default" category. Update must be
 * called regularly to keep the engine running, as GameplayScreen's Update does.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace CowCatch
{
	/// <summary>
	/// Plays the music and sound effect cues and controls their volume.
	/// </summary>
	public class cAudioManager
	{
		AudioEngine engine;
		SoundBank soundBank;
		WaveBank waveBank;

		/// <summary>
		/// Each Play call replaces this reference without stopping the cue it held before.
		/// </summary>
		Cue musicCue;
		Cue sfxCue;

		AudioCategory musicCategory;
		AudioCategory sfxCategory;

		public enum VolumeLevel
		{
			Normal,
			Soft,
			Mute
		}

		VolumeLevel currentMusicVolume;
		public VolumeLevel MusicVolumeLevel
		{
			get { return currentMusicVolume; }
			set { currentMusicVolume = value; }
		}

		VolumeLevel currentSFXVolume;
		public VolumeLevel SFXVolumeLevel
		{
			get { return currentSFXVolume; }
			set { currentSFXVolume = value; }
		}


		public cAudioManager( )
		{
			engine = new AudioEngine(@"Content\Audio\cowcatch.xgs");
			soundBank = new SoundBank(engine, @"Content\Audio\Cow Catch Sound Bank.xsb");
			// The wave bank is never read again, but it must stay loaded for the sound bank's cues
			// to find their wave data.
			waveBank = new WaveBank(engine, @"Content\Audio\Cow Catch Wave Bank.xwb");

			musicCategory = engine.GetCategory("Music");
			sfxCategory = engine.GetCategory("Default");
		}

		public void Update()
		{
			engine.Update();
		}

		public void PlayMusicCue( string cueIn )
		{
			musicCue = soundBank.GetCue( cueIn );
			musicCue.Play( );
		}

		public void PlaySFXCue( string cueIn )
		{
			sfxCue = soundBank.GetCue( cueIn );
			sfxCue.Play( );
		}

		public void StopMusicCue( )
		{
			// PlayMusicCue must have run first; before that musicCue is null.
			musicCue.Stop( AudioStopOptions.Immediate );
		}

		public void StopSFXCue()
		{
			sfxCue.Stop(AudioStopOptions.Immediate);
		}


		public void SetMusicVolume()
		{
			switch (currentMusicVolume)
			{
				case VolumeLevel.Normal:
					// Category volume is a multiplier: 1.0 is full level, 0.5 is half and 0.0 is
					// silent.
					musicCategory.SetVolume(1.0f);
					break;

				case VolumeLevel.Soft:
					musicCategory.SetVolume(0.5f);
					break;

				case VolumeLevel.Mute:
					musicCategory.SetVolume(0.0f);
					break;
			}
			// Updating the engine here applies the new category volume at once instead of waiting
			// for the next frame.
			Update();
		}


		public void SetSFXVolume()
		{
			switch (currentSFXVolume)
			{
				case VolumeLevel.Normal:
					sfxCategory.SetVolume(1.0f);
					break;

				case VolumeLevel.Soft:
					sfxCategory.SetVolume(0.5f);
					break;

				case VolumeLevel.Mute:
					sfxCategory.SetVolume(0.0f);
					break;
			}
			Update();
		}
	}
}
