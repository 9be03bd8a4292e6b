/*
 * Fills labels with the score, the four colour counts and the gold. Its home button plays the
 * click and, through onHome, hides the results, clears the level, reopens the home and daily task
 * screens and shows the active coin label again.
 */
using UnityEngine.UI;

namespace MagicCube
{
	// The round's results.
	public class GameOverUI : BaseUI
	{
		public Text scoreLable;
		public Text redLable;
		public Text yellowLable;
		public Text greenLable;
		public Text blueLable;
		public Text goldLable;
		public Button homeBtn;

		void Start()
		{
			homeBtn.onClick.AddListener(() =>
			{
				CommonSound.Instance.PlayUIClickSound();
				onHome();
			});
		}

		public void open(int score, int red, int yellow, int green, int blue, int gold)
		{
			base.open();
			scoreLable.text = score.ToString();
			redLable.text = red.ToString();
			yellowLable.text = yellow.ToString();
			greenLable.text = green.ToString();
			blueLable.text = blue.ToString();
			goldLable.text = gold.ToString();
		}

		// Clears the board and goes home, as the cube browser's close does.
		private void onHome()
		{
			close();
			LevelManager.Instance.clearLevel();
			UIManager.Instance.gameUI.open();
			UIManager.Instance.dailyTaskUI.open();
			UIManager.Instance.assetUI.SetACoinEnable(true);
		}
	}
}
