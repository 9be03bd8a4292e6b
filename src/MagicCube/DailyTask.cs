/*
 * A daily task row. DailyTaskManager compares dailyValue with targetValue and pays reward in
 * active coins.
 */
using MagicCube.Common;

namespace MagicCube.Data
{
	public class DailyTask : ConfigObject
	{
		[ConfigData]
		public int id;
		[ConfigData]
		public int type;
		[ConfigData]
		public int targetValue;
		[ConfigData]
		public int reward;
	}
}
