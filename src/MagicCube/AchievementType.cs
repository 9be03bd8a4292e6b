namespace MagicCube
{
	// Gacha, and one per statistic that Statistics keeps.
	public enum AchievementType
	{
		Gacha,
		PlayTime,
		PlayCount,
		MaxCombo,
		MaxScore,
		TotalScore,
		Eliminate,
		EliminateRed,
		EliminateYellow,
		EliminateGreen,
		EliminateBlue,
		Eliminate6,
		Eliminate8,
		CleanUp,
		NoEliminate
	}
}
