/*
 * Maps a weekday number to the id of the task shown that day.
 */
using MagicCube.Common;

namespace MagicCube.Data
{
	public class DailyTasksCfg : ConfigObject
	{
		[ConfigData]
		public int day;
		[ConfigData]
		public int taskID;
	}
}
