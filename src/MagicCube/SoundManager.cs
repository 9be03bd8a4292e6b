/*
 * Plays clips through AudioSource.PlayClipAtPoint at a given position and volume, with full volume
 * as the default; playGoldSound plays goldSound at the origin.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MagicCube
{
	public class SoundManager : PersistentSingleton<SoundManager>
	{
		public AudioSource backgroundMusic;
		public AudioClip goldSound;

		public void PlaySound(AudioClip clip, Vector3 position, float volume = 1f)
		{
			AudioSource.PlayClipAtPoint(clip, position, volume);
		}

		public void playGoldSound()
		{
			PlaySound(goldSound, Vector3.zero);
		}
	}
}
