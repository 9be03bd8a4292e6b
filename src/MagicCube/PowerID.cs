namespace MagicCube.Utils
{
	// One power per cube colour.
	public static class PowerID
	{
		public const int RED_KILL = 0;
		public const int ADD_GOLD = 1;
		public const int GREEN_KILL = 2;
		public const int TIME_STOP = 3;
	}
}
