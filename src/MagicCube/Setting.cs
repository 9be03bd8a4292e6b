using System;

namespace MagicCube
{
	[Serializable]
	public class Setting
	{
		// 0: swipe only, 1: drag too.
		public int dpad;
	}
}
