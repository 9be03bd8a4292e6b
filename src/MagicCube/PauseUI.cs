/*
 * The resume button plays the click, hides this screen and resumes the level.
 */
using UnityEngine.UI;

namespace MagicCube
{
	public class PauseUI : BaseUI
	{
		public Button resumeBtn;

		void Start()
		{
			resumeBtn.onClick.AddListener(() =>
			{
				CommonSound.Instance.PlayUIClickSound();
				close();
				LevelManager.Instance.resumeGame();
			});
		}
	}
}
