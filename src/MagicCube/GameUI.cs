/*
 * The play button plays the click, hides home and the daily task screen, and opens the cube
 * browser.
 */
using UnityEngine.UI;

namespace MagicCube
{
	// The home screen.
	public class GameUI : BaseUI
	{
		public Button playBtn;

		void Start()
		{
			playBtn.onClick.AddListener(() =>
			{
				CommonSound.Instance.PlayUIClickSound();
				close();
				UIManager.Instance.dailyTaskUI.close();
				UIManager.Instance.cubeUI.open();
			});
		}
	}
}
