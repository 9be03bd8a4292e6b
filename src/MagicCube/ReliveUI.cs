/*
 * open stores the type and shows either the video text or the gold cost. The relive button pays,
 * then relive hides the screen and resumes the level. Cancel hides the screen and shows the
 * results.
 */
using UnityEngine.UI;
using MoreMountains.Tools;

namespace MagicCube
{
	// Offers a relive at game over: 1 by the rewarded video, 0 for reviveCost gold.
	public class ReliveUI : BaseUI
	{
		public Button reliveBtn;
		public Button cancelBtn;
		public Text costLable;
		private int type;

		void Start()
		{
			reliveBtn.onClick.AddListener(() =>
			{
				CommonSound.Instance.PlayUIClickSound();
				onRelive();
			});
			cancelBtn.onClick.AddListener(() =>
			{
				CommonSound.Instance.PlayUIBackSound();
				CancelRelive();
			});
		}

		public void open(int type)
		{
			base.open();
			this.type = type;
			// The cost is read here only for display; onRelive reads reviveCost again when the
			// button is tapped.
			costLable.text = type == 1 ? PersistentSingleton<LanguageManager>.Instance.getLanguage("ReliveUI.video") : LevelManager.Instance.reviveCost.ToString();
		}

		private void onRelive()
		{
			int cost = LevelManager.Instance.reviveCost;
			if (type == 1)
			{
				// relive is passed as the callback, so the level resumes only when AdmobManager
				// calls it.
				PersistentSingleton<AdmobManager>.Instance.ShowRewardedVideo(relive);
			}
			else if (GameManager.Instance.player.gold >= cost)
			{
				GameManager.Instance.addGold(-cost, true);
				UIManager.Instance.assetUI.refresh();
				relive();
			}
		}

		private void relive()
		{
			close();
			LevelManager.Instance.reliveGame();
		}

		public void CancelRelive()
		{
			close();
			LevelManager.Instance.showGameOver();
		}
	}
}
