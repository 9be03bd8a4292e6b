/*
 * Achievement rows are checked against the player's statistic of the same type, and newly reached
 * ids are recorded. SubmitByType checks the rows of one type, while SubmitAll passes -1 so that
 * every row is checked. The player is saved only when at least one id was added.
 */
using MoreMountains.Tools;
using MagicCube.Data;

namespace MagicCube
{
	// Unlocks, once, each achievement whose statistic has reached its value.
	public class AchievementManager : PersistentSingleton<AchievementManager>
	{
		public void SubmitByType(AchievementType type)
		{
			submit((int)type);
		}

		public void SubmitAll()
		{
			submit(-1);
		}

		private void submit(int type)
		{
			Player player = GameManager.Instance.player;
			bool unlocked = false;
			foreach (AchievementCfg cfg in ConfigManager.Instance.achievements)
			{
				// The Contains check keeps an id from being added twice. cfg.type is cast back to
				// AchievementType, so it must be a valid index into Statistics.values.
				if ((type < 0 || cfg.type == type) && !player.achievements.Contains(cfg.id) && player.statistics.getValue((AchievementType)cfg.type) >= cfg.value)
				{
					player.achievements.Add(cfg.id);
					unlocked = true;
				}
			}
			if (unlocked)
			{
				GameManager.Instance.saveData();
			}
		}
	}
}
