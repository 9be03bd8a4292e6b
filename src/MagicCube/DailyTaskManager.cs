using System;
using MoreMountains.Tools;
using MagicCube.Data;

namespace MagicCube
{
	// Today's task, by weekday (0 = Sunday), and its reward.
	public class DailyTaskManager : PersistentSingleton<DailyTaskManager>
	{
		public DailyTask todayTaskData;

		// A new day resets the daily value and the claim.
		public void refresh()
		{
			DateTime now = DateTime.Now;
			DailyTasksCfg cfg = ConfigManager.Instance.getDailyCfgByDay((int)now.DayOfWeek);
			todayTaskData = ConfigManager.Instance.getDailyTaskByID(cfg.taskID);
			Player player = GameManager.Instance.player;
			string today = now.ToString("yyyy-MM-dd");
			if (player.dailyDay != today)
			{
				player.dailyDay = today;
				player.dailyRewarded = false;
				GameManager.Instance.setDailyValue(0, true);
			}
		}

		public bool GetRewarded()
		{
			return GameManager.Instance.player.dailyRewarded;
		}

		// Pays the reward into the active coins, once, when the target is met.
		public void ReceiveReward()
		{
			Player player = GameManager.Instance.player;
			if (player.dailyRewarded || player.dailyValue < todayTaskData.targetValue)
			{
				return;
			}
			player.activeCoint += todayTaskData.reward;
			player.dailyRewarded = true;
			GameManager.Instance.saveData();
			UIManager.Instance.assetUI.refresh();
		}
	}
}
