using UnityEngine.UI;

namespace MagicCube
{
	// The first game asks for the control: swipe only, or drag too.
	public class CtrSelectUI : BaseUI
	{
		public Button swipeBtn;
		public Button dragBtn;

		void Start()
		{
			swipeBtn.onClick.AddListener(() => select(0));
			dragBtn.onClick.AddListener(() => select(1));
		}

		private void select(int dpad)
		{
			CommonSound.Instance.PlayUIClickSound();
			GameManager.Instance.setting.dpad = dpad;
			GameManager.Instance.saveData();
			close();
			LevelManager.Instance.startGame();
		}
	}
}
