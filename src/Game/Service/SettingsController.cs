/*
 * Persists the sound and music switches in PlayerPrefs as 1 or 0; the getters prefer a saved value
 * and otherwise fall back to the cached field, which is false until set.
 */
using Assets.Code.Core.Utils;
using UnityEngine;

namespace Assets.Code.Game.Service
{
	public class SettingsController : Singleton<SettingsController>
	{
		private bool _soundOn;
		private bool _musicOn;

		public bool SoundOn
		{
			get
			{
				if (PlayerPrefs.HasKey("sound_on"))
				{
					// Any stored integer other than 1 reads as off.
					_soundOn = PlayerPrefs.GetInt("sound_on") == 1;
				}
				return _soundOn;
			}
			set
			{
				_soundOn = value;
				PlayerPrefs.SetInt("sound_on", _soundOn ? 1 : 0);
			}
		}

		public bool MusicOn
		{
			get
			{
				if (PlayerPrefs.HasKey("music_on"))
				{
					_musicOn = PlayerPrefs.GetInt("music_on") == 1;
				}
				return _musicOn;
			}
			set
			{
				_musicOn = value;
				PlayerPrefs.SetInt("music_on", _musicOn ? 1 : 0);
			}
		}
	}
}
