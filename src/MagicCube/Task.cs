/*
 * Holds one task row read from config through its ConfigData fields; a count completes it once it
 * reaches targetCount, so 5 against 5 is complete.
 */
using MagicCube.Common;

namespace MagicCube.Data
{
	public class Task : ConfigObject
	{
		[ConfigData]
		public int id;
		[ConfigData]
		public int type;
		[ConfigData]
		public int targetCount;
		[ConfigData]
		public string des;

		public bool isComplete(int count)
		{
			return count >= targetCount;
		}
	}
}
