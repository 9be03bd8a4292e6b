/*
 * Fills the task panel when opened: each % in the player's localized task text becomes the target
 * count, progress reads current/target, and the given seconds count down each frame until the
 * panel closes.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

namespace MagicCube
{
	// Shows the round's task for a while.
	public class TaskUI : BaseUI
	{
		public Text desLable;
		public Text progressLable;
		private float showTime;

		public void open(float seconds)
		{
			base.open();
			Player player = GameManager.Instance.player;
			desLable.text = PersistentSingleton<LanguageManager>.Instance.getLanguage(player.task.des).Replace("%", player.task.targetCount.ToString());
			progressLable.text = player.taskCurrentCount + "/" + player.task.targetCount;
			showTime = seconds;
		}

		void Update()
		{
			showTime -= Time.deltaTime;
			// Zero or negative seconds close the panel on its first Update.
			if (showTime <= 0)
			{
				close();
			}
		}
	}
}
