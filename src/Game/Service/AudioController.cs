/*
 * Keeps one persistent audio object whose static members let any code play sound effects and
 * looping music through a single shared AudioSource. OnEnable loads the sound and music flags from
 * the saved settings and registers the instance. Until that happens, every Play call returns
 * without effect. The source is found or added on the first play, and toggling MusicEnabled stops
 * the current music clip or plays it again.
 */
using UnityEngine;
using Assets.Code.Core.Utils;

namespace Assets.Code.Game.Service
{
	public class AudioController : MonoBehaviour
	{
		private static AudioController _current;
		private static bool _soundEnabled;
		private static bool _musicEnabled;

		private static AudioSource _audioSource;

		public static bool SoundEnabled
		{
			get { return _soundEnabled; }
			set { _soundEnabled = value; }
		}

		public static bool MusicEnabled
		{
			get { return _musicEnabled; }
			set 
			{ 
				_musicEnabled = value;
				// In OnEnable no source exists yet, so the flag is only stored, and a later
				// PlayMusic reads it.
				if (_audioSource != null)
				{
					if (!value)
					{
						_audioSource.Stop();
					}
					if (value && _audioSource.clip != null)
					{
						_audioSource.Play();
					}
				}
			}
		}

		void OnEnable ()
		{
			DontDestroyOnLoad(gameObject);

			SoundEnabled = Singleton<SettingsController>.Instance.SoundOn;
			MusicEnabled = Singleton<SettingsController>.Instance.MusicOn;

			_current = this;
		}

		public static void PlaySound(string audioName)
		{
			if (_current == null || !SoundEnabled)
				return;

			CreateAudioSource();

			_audioSource.PlayOneShot( (AudioClip) Resources.Load("Audio/Sounds/" + audioName) );
		}

		public static void PlayMusic(string musicName)
		{
			if (_current == null)
				return;

			CreateAudioSource();

			_audioSource.clip = (AudioClip) Resources.Load("Audio/Music/" + musicName);
			_audioSource.loop = true;

			if (MusicEnabled)
			{
				_audioSource.Play();
			}
		}

		private static void CreateAudioSource()
		{
			if (_audioSource == null)
			{
				_audioSource = _current.gameObject.GetComponent<AudioSource>();

				if (_audioSource == null)
				{
					_audioSource = _current.gameObject.AddComponent<AudioSource>();
				}
			}
		}
		
		public static void PlayClickSound()
		{
			PlaySound("Button");
		}
	}
}
