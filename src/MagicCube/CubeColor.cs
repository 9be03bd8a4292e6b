namespace MagicCube.Utils
{
	public static class CubeColor
	{
		// In the order of LevelManager's colour counters.
		public static string[] Colors = { "red", "yellow", "green", "blue" };
	}
}
