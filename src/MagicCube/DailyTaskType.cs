/*
 * Named values for the three daily task types.
 */
namespace MagicCube.Utils
{
	public static class DailyTaskType
	{
		public const int Score = 0;
		public const int Combo = 1;
		public const int Mania = 2;
	}
}
