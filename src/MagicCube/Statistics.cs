/*
 * Values are indexed by AchievementType's number, so the enum's order decides which entry each
 * method touches. Most public methods add to a running total, and AchievementManager reads the
 * totals through getValue.
 */
using System;

namespace MagicCube
{
	// The player's totals, one per AchievementType; set... keeps the larger.
	[Serializable]
	public class Statistics
	{
		/// <summary>
		/// Sized from the enum's member count: 15 entries, Gacha at 0 through NoEliminate at 14.
		/// </summary>
		public int[] values = new int[Enum.GetValues(typeof(AchievementType)).Length];

		public int getValue(AchievementType type)
		{
			// A type whose number lies outside 0 to 14 throws IndexOutOfRangeException.
			return values[(int)type];
		}

		private void add(AchievementType type, int count)
		{
			values[(int)type] += count;
		}

		private void setMax(AchievementType type, int value)
		{
			// With a current value of 40, setting 25 keeps 40 and setting 60 stores 60.
			values[(int)type] = Math.Max(values[(int)type], value);
		}

		public void AddGachaCount(int count) { add(AchievementType.Gacha, count); }
		public void AddPlayTime(int seconds) { add(AchievementType.PlayTime, seconds); }
		public void AddPlayCount(int count) { add(AchievementType.PlayCount, count); }
		public void setMaxCombo(int combo) { setMax(AchievementType.MaxCombo, combo); }
		public void setMaxScore(int score) { setMax(AchievementType.MaxScore, score); }
		public void AddTotalScore(int score) { add(AchievementType.TotalScore, score); }
		public void AddEliminateCount(int count) { add(AchievementType.Eliminate, count); }
		public void AddEliminateRedCount(int count) { add(AchievementType.EliminateRed, count); }
		public void AddEliminateYellowCount(int count) { add(AchievementType.EliminateYellow, count); }
		public void AddEliminateGreenCount(int count) { add(AchievementType.EliminateGreen, count); }
		public void AddEliminateBlueCount(int count) { add(AchievementType.EliminateBlue, count); }
		public void AddEliminate6Count(int count) { add(AchievementType.Eliminate6, count); }
		public void AddEliminate8Count(int count) { add(AchievementType.Eliminate8, count); }
		public void AddCleanUpCount(int count) { add(AchievementType.CleanUp, count); }
		/// <summary>
		/// Counts one per call, unlike the others, which take a count.
		/// </summary>
		public void AddNoEliminateCount() { add(AchievementType.NoEliminate, 1); }
	}
}
