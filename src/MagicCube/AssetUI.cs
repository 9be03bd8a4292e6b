/*
 * Shows the player's gold and active coins on labels. refresh rereads both from GameManager's
 * player, so code that changes them calls it afterwards.
 */
using UnityEngine.UI;

namespace MagicCube
{
	// The player's gold and active coins.
	public class AssetUI : BaseUI
	{
		public Text goldLable;
		public Text activeCoinLable;
		public Text goldAddLable;

		public void open()
		{
			base.open();
			refresh();
		}

		public void refresh()
		{
			goldLable.text = GameManager.Instance.player.gold.ToString();
			activeCoinLable.text = GameManager.Instance.player.activeCoint.ToString();
		}

		public void SetACoinEnable(bool enable)
		{
			activeCoinLable.gameObject.SetActive(enable);
		}

		public void setGoldAdd(int count)
		{
			goldAddLable.text = "+" + count;
			// The '+count' label and the totals change together, for example '+15' beside the new
			// gold.
			refresh();
		}
	}
}
