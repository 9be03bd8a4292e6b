/*
 * open points the index at the player's current cube and sets isOpen; close clears it. The swipe
 * handler stays subscribed for the whole game, so it does nothing while isOpen is false. Every
 * change of index refreshes cubeUI's lock state and description.
 */
using UnityEngine;
using MoreMountains.Tools;
using MagicCube.Data;

namespace MagicCube
{
	// The cube browser's place in ConfigManager.cubeItems; a sideways swipe steps it while open.
	public class CubesManager : PersistentSingleton<CubesManager>
	{
		public int index;
		private bool isOpen;

		public void open()
		{
			// FindIndex gives -1 when cubeID is not in the table, for example the -1 of a random
			// cube; Max turns that into 0, the first row.
			index = Mathf.Max(0, ConfigManager.Instance.cubeItems.FindIndex(c => c.id == GameManager.Instance.player.cubeID));
			isOpen = true;
			refresh();
		}

		public void close()
		{
			isOpen = false;
		}

		public int getCubeIDByIndex()
		{
			return ConfigManager.Instance.cubeItems[index].id;
		}

		public void OnFingerSwipe(Lean.Touch.LeanFinger finger)
		{
			Vector2 swipe = finger.SwipeDelta;
			// A swipe counts only when it is more sideways than vertical; a tie is ignored too.
			if (!isOpen || Mathf.Abs(swipe.x) <= Mathf.Abs(swipe.y))
			{
				return;
			}
			int count = ConfigManager.Instance.cubeItems.Count;
			// Left steps forward and right steps back, wrapping. With 5 items, going back from
			// index 0 gives (0+4)%5 = 4, and adding count-1 avoids a negative remainder.
			index = (index + (swipe.x < 0 ? 1 : count - 1)) % count;
			refresh();
		}

		private void refresh()
		{
			CubeItem item = ConfigManager.Instance.cubeItems[index];
			UIManager.Instance.cubeUI.setLockState();
			UIManager.Instance.cubeUI.setDes(PersistentSingleton<LanguageManager>.Instance.getLanguage(item.des));
		}
	}
}
