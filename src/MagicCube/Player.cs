using System;
using System.Collections.Generic;
using MagicCube.Data;

namespace MagicCube
{
	// What is saved of the player.
	[Serializable]
	public class Player
	{
		public int gold;
		public int activeCoint;
		// -1 plays a random owned cube.
		public int cubeID = -1;
		public List<int> ownerCubeIDs = new List<int>();
		public Statistics statistics = new Statistics();
		public Task task;
		public int taskCurrentCount;
		public int dailyValue;
		// The day that dailyValue and dailyRewarded belong to.
		public string dailyDay;
		public bool dailyRewarded;
		public bool freerevive;
		public List<int> achievements = new List<int>();

		public int maxScore
		{
			get { return statistics.getValue(AchievementType.MaxScore); }
		}

		public bool hasCube(int id)
		{
			return ownerCubeIDs.Contains(id);
		}

		public void setCubeID(int id)
		{
			cubeID = id;
		}
	}
}
