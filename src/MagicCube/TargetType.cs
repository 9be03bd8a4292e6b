/*
 * Level task types numbered 1 to 24, which GameManager.processTask compares with Task.type; combo
 * is the only type that keeps the best value instead of adding.
 */
namespace MagicCube.Utils
{
	// The level task types, numbered as LevelManager's comment lists them.
	public static class TargetType
	{
		/// <summary>
		/// Numbering starts at 1, so a type of 0 matches none of these.
		/// </summary>
		public const int rotateCube = 1;
		public const int rotateLeftOnly = 2;
		public const int rotateRightOnly = 3;
		public const int noRedRemove = 4;
		public const int noGreenRemove = 5;
		public const int noBlueRemove = 6;
		public const int noCubeRemove = 7;
		public const int fallCube = 8;
		public const int scored = 9;
		public const int combo = 10;
		/// <summary>
		/// Takes 11, apart from the other single-colour no-remove types at 4 to 6.
		/// </summary>
		public const int noYellowRemove = 11;
		public const int removeCube = 12;
		public const int totalGamesTimes = 13;
		public const int lastingTime = 14;
		public const int collectCoin = 15;
		public const int remove6OneTime = 16;
		public const int remove8OneTime = 17;
		public const int useRelive = 18;
		public const int share = 19;
		public const int clearAll = 20;
		public const int removeRed = 21;
		public const int removeYellow = 22;
		public const int removeGreen = 23;
		public const int removeBlue = 24;
	}
}
