/*
 * A luck prize row whose only marked field is its id.
 */
using MagicCube.Common;

namespace MagicCube.Data
{
	public class LuckPrize : ConfigObject
	{
		[ConfigData]
		public int id;
	}
}
