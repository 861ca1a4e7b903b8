/*
 * Plays background music and sound effects from one persistent object. The first instance becomes
 * Instance and survives scene loads, and later copies destroy themselves. Effects check
 * SoundOnStatus on each call, while music is muted or unmuted every frame from MusicOnStatus.
 */
using UnityEngine;

public class SoundController:MonoBehaviour
{
		private static SoundController _instance;	

		/// <summary>
		/// This is null until a SoundController has run Awake. Callers dereference it directly, so
		/// one must have woken before any button handler fires.
		/// </summary>
		public static SoundController Instance {
				get {
			return _instance;
				}
		}

		public AudioSource BackMusicAudio;
		public AudioSource SoundAudio;
		public AudioClip BlockBreakingSound;
		public AudioClip BlockCommingSound;
		public AudioClip BlockPlaingSound;
		public AudioClip BlockPlacingFailedSound;
		public AudioClip ButtonClickSound;
		public AudioClip WinningSound;
	
		void Awake ()
		{
				if (!_instance)
						_instance = this;
				else
						Destroy(gameObject);

				DontDestroyOnLoad (gameObject);
		}

		void Update ()
		{
				// Polling each frame means a settings change takes effect on the next frame with
				// no callback needed.
				if (GameSetting.MusicOnStatus) {
						BackMusicAudio.mute = false;
				} else {
						BackMusicAudio.mute = true;
				}
		}

		public void PlayBlockBreakingSound ()
		{
				if (GameSetting.SoundOnStatus) {
						// PlayOneShot overlaps with clips already playing on SoundAudio instead of
						// cutting them off.
						SoundAudio.PlayOneShot (BlockBreakingSound);
				}
		}

		public void PlayBlockCommingSound ()
		{
				if (GameSetting.SoundOnStatus) {
						SoundAudio.PlayOneShot (BlockCommingSound);
				}
		}
	
		public void PlayBlockPlaingSound ()
		{
				if (GameSetting.SoundOnStatus) {
						SoundAudio.PlayOneShot (BlockPlaingSound);
				}
		}

		public void PlayBlockPlaingFailedSound ()
		{
				if (GameSetting.SoundOnStatus) {
						SoundAudio.PlayOneShot (BlockPlacingFailedSound);
				}
		}

		public void PlayButtonClickSound ()
		{
				if (GameSetting.SoundOnStatus) {
						SoundAudio.PlayOneShot (ButtonClickSound);
				}
		}

		public void PlayWinningSound ()
		{
				if (GameSetting.SoundOnStatus) {
						SoundAudio.PlayOneShot (WinningSound);
				}
		}
}
