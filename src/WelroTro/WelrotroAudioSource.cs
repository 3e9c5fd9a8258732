/*
 * Plays named clips as one-shots on a single AudioSource, which is created on the first play and
 * reused after that, so overlapping sounds share it. Each clip is loaded from Resources under
 * Sound/ by its name every time it is played.
 */
using UnityEngine;

namespace WelroTro
{
	public class WelrotroAudioSource
	{
		private static WelrotroAudioSource _instance = null;
		private AudioSource source;

		public static WelrotroAudioSource GetInstance()
		{
			if (_instance == null)
			{
				_instance = new WelrotroAudioSource();
			}
			return _instance;
		}

		/// <summary>
		/// Plays the clip of that name from Sound/.
		/// </summary>
		public void PlaySoundOnName(string soundName)
		{
			if (source == null)
			{
				source = new GameObject("WelrotroAudioSource").AddComponent<AudioSource>();
			}
			source.PlayOneShot(Resources.Load<AudioClip>("Sound/" + soundName));
		}
	}
}
