namespace MagicCube.Utils
{
	// One entry per level: the total drops that end it, its colours (at most 4) and its countdown.
	public static class CubeLevel
	{
		public static int[] levelUP = { 10, 25, 45, 70 };
		public static int[] colorCount = { 3, 3, 4, 4 };
		public static float[] fallTime = { 8f, 7f, 6f, 5f };
	}
}
