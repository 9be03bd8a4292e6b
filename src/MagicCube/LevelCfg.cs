/*
 * A level row: its number, the experience it needs, and updateTaskTime.
 */
using MagicCube.Common;

namespace MagicCube.Data
{
	public class LevelCfg : ConfigObject
	{
		[ConfigData]
		public int level;
		[ConfigData]
		public int requireExp;
		[ConfigData]
		public int updateTaskTime;
	}
}
