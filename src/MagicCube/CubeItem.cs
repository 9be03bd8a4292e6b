/*
 * One row of the cube table, filled by ConfigManager through the marked fields. GachaManager
 * charges MMCost, else activeCoinCost, else CoinCost; the prize model loads from
 * 'cube/<name>/color0', and des is a language key.
 */
using MagicCube.Common;

namespace MagicCube.Data
{
	public class CubeItem : ConfigObject
	{
		[ConfigData]
		public int id;
		[ConfigData]
		public int unlockType;
		[ConfigData]
		public int unlockValue;
		[ConfigData]
		public int MMCost;
		[ConfigData]
		public int activeCoinCost;
		[ConfigData]
		public int CoinCost;
		[ConfigData]
		public int shareRabateCoin;
		[ConfigData]
		public string name;
		[ConfigData]
		public string des;
		[ConfigData]
		public string explode;
		[ConfigData]
		public string comboEffect;
		[ConfigData]
		public string purchaseTip;
	}
}
