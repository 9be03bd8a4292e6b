/*
 * Numbers for the game's states, from not started through playing and paused to over.
 */
namespace MagicCube.Utils
{
	public static class GameState
	{
		public const int UNSTART = 0;
		public const int GAMING = 1;
		public const int PAUSE = 2;
		public const int OVER = 3;
	}
}
