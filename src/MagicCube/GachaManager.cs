using UnityEngine;
using UnityEngine.Events;
using MoreMountains.Tools;
using MagicCube.Data;

namespace MagicCube
{
	// Buys a cube and shows it on the prize screen.
	public class GachaManager : PersistentSingleton<GachaManager>
	{
		public int cubeID;
		private GameObject model;

		// Charges the price that the browser shows (pay false charges nothing), gives the cube
		// and saves; fail is called when the price can't be paid.
		public void GachaCube(CubeItem item, bool pay, UnityAction success, UnityAction fail)
		{
			Player player = GameManager.Instance.player;
			if (pay && !charge(item, player))
			{
				fail();
				return;
			}
			cubeID = item.id;
			player.ownerCubeIDs.Add(item.id);
			GameManager.Instance.saveData();
			UIManager.Instance.assetUI.refresh();
			success();
		}

		// Takes MMCost, else activeCoinCost, else CoinCost; false when that price can't be paid.
		private bool charge(CubeItem item, Player player)
		{
			if (item.MMCost > 0)
			{
				return PersistentSingleton<IAPManager>.Instance.Buy(item.MMCost);
			}
			if (item.activeCoinCost > 0)
			{
				if (player.activeCoint < item.activeCoinCost)
				{
					return false;
				}
				player.activeCoint -= item.activeCoinCost;
				return true;
			}
			if (player.gold < item.CoinCost)
			{
				return false;
			}
			player.gold -= item.CoinCost;
			return true;
		}

		// The prize: the cube's model spinning, its text and the buttons.
		public void open()
		{
			CubeItem item = ConfigManager.Instance.getCubeItemByID(cubeID);
			if (!model)
			{
				model = Instantiate(GameManager.Instance.getPrefab("cube/" + item.name + "/color0"));
				model.transform.localScale = Vector3.zero;
				model.AddComponent<GachaCubeRotation>();
			}
			UIManager.Instance.gachaUI.setDes(PersistentSingleton<LanguageManager>.Instance.getLanguage(item.des));
			UIManager.Instance.gachaUI.ShowBtns();
		}

		public void close()
		{
			Destroy(model);
			model = null;
		}

		public void selectCube()
		{
			GameManager.Instance.player.setCubeID(cubeID);
			GameManager.Instance.saveData();
		}
	}
}
