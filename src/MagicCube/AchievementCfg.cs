/*
 * One row of the achievement table; ConfigManager fills the marked fields.
 */
using MagicCube.Common;

namespace MagicCube.Data
{
	public class AchievementCfg : ConfigObject
	{
		[ConfigData]
		public int id;
		[ConfigData]
		public int type;
		[ConfigData]
		public int value;
	}
}
