/*
 * Holds the three button clips and plays each through SoundManager at the world origin at full
 * volume; the clips come from the public fields.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MagicCube
{
	// The sounds of the screens' buttons.
	public class CommonSound : PersistentSingleton<CommonSound>
	{
		public AudioClip clickSound;
		public AudioClip backSound;
		public AudioClip gachaSound;

		public void PlayUIClickSound()
		{
			SoundManager.Instance.PlaySound(clickSound, Vector3.zero);
		}

		public void PlayUIBackSound()
		{
			SoundManager.Instance.PlaySound(backSound, Vector3.zero);
		}

		public void PlayUIGachaSound()
		{
			SoundManager.Instance.PlaySound(gachaSound, Vector3.zero);
		}
	}
}
