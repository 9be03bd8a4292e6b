/*
 * Plays the game end to end through the Game base. Each test starts a fresh scene in its own save
 * folder, drives it with taps, keys and swipes through Scene.Do, and then checks screen text, the
 * live Player, and the player file read back by saved(). The singletons and the scene list are
 * shared static state, so tests run one at a time. Where a test needs more than the screens give,
 * it calls the managers directly, or reaches the config loader's non-public method by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MagicCube;
using MagicCube.Common;
using MagicCube.Data;
using UnityEngine;
using Xunit;

public class GameTests : Game
{
	/// <summary>
	/// Marks id and speed as ConfigData and leaves note unmarked, so the loader test can show which
	/// fields are read.
	/// </summary>
	public class Row : ConfigObject
	{
		[ConfigData]
		public int id;
		[ConfigData]
		public float speed = 1.5f;
		public string note = "kept";
	}

	// Cancel at the relive screen, then home.
	static void endRound()
	{
		// The overflowing drop brings up the relive screen; cancelling it shows the results, and
		// home leaves the round.
		overflow();
		Scene.Do("tap reliveUI cancelBtn");
		Scene.Do("tap gameOverUI homeBtn");
	}

	[Fact]
	public void StartLoadsTablesOpensHomeAndSavesANewPlayerThatIsReadBack()
	{
		Assert.Equal(6, ConfigManager.Instance.cubeItems.Count);
		// Stripping carriage returns keeps the comparison the same on systems that write line ends
		// as \r\n.
		Assert.StartsWith("[gameUI] (playBtn)\n[assetUI] goldLable=0", Scene.Show().Replace("\r", ""));
		Assert.True(ui.dailyTaskUI.gameObject.activeSelf);
		Assert.Equal(new List<int> { 1 }, saved().ownerCubeIDs);
		play();
		Scene.Do("key left");
		endRound();
		player.gold = 7;
		GameManager.Instance.saveData();
		// Restarting on the same folder reads the saved player back, so gold, play count and task
		// progress from the one round are expected to survive.
		Scene.Start(dir, 2);
		Assert.Equal(7, player.gold);
		Assert.Equal(1, player.statistics.getValue(AchievementType.PlayCount));
		Assert.Equal(1, player.taskCurrentCount);
	}

	[Fact]
	public void ConfigManagerReadsOnlyConfigFieldsAndLooksUpWithFallbacks()
	{
		ConfigManager config = ConfigManager.Instance;
		var load = typeof(ConfigManager).GetMethod("loadConfigJSON", BindingFlags.Instance | BindingFlags.NonPublic).MakeGenericMethod(typeof(Row));
		// The first row's note is ignored and stays "kept" because note has no ConfigData. The
		// second row gives id and speed as strings, which are expected to be read as numbers 5 and
		// 2.5. A missing speed keeps its default of 1.5.
		var rows = (List<Row>)load.Invoke(config, new object[] { null, "[{\"id\": 4, \"note\": \"json\"}, {\"id\": \"5\", \"speed\": \"2.5\"}]" });
		Assert.Equal(new[] { "4 1.5 kept", "5 2.5 kept" }, rows.Select(r => r.id + " " + r.speed + " " + r.note));
		Assert.Equal(350, config.getTotalExp(2));
		Assert.Equal(250, config.getMaxExp(2));
		// A level with no row gives 0 rather than failing.
		Assert.Equal(0, config.getMaxExp(9));
		Assert.Equal(100, config.getUpdateTaskTime(3));
		Assert.Equal(120, config.getUpdateTaskTime(9));
		Assert.Equal(8, config.getTaskByID(3).type);
		Assert.Null(config.getTaskByID(99));
		Assert.Equal(6, config.getCubeItemByID(4).MMCost);
		// Indexes out of range still give a row: -1 gives id 1, and 9 gives id 3.
		Assert.Equal(1, config.getDailyTaskByIndex(-1).id);
		Assert.Equal(3, config.getDailyTaskByIndex(9).id);
		Assert.Equal(1, config.getLuckPrizeByIndex(-1).id);
		Assert.Equal(3, config.getLuckPrizeByIndex(9).id);
		Assert.Equal(1, config.getDailyTaskByID(2).type);
		Assert.Equal(1, config.getDailyCfgByDay(6).taskID);
		// Days are DayOfWeek numbers 0 to 6, so 7 has no entry.
		Assert.Null(config.getDailyCfgByDay(7));
		var tasks = ConfigManager.loadConfigXML(new List<Task>(), "<data><item><id>7</id><des>Task.fall</des></item></data>");
		Assert.Equal("7 Task.fall", tasks[0].id + " " + tasks[0].des);
	}

	[Fact]
	public void ReliveByGoldOrVideoAndCancelShowsTheResultsAndHomeClears()
	{
		play();
		overflow();
		// With no gold the first tap leaves the relive screen open; with 150 gold the relive costs
		// 100, leaving 50.
		Scene.Do("tap reliveUI reliveBtn");
		Assert.True(ui.reliveUI.gameObject.activeSelf);
		player.gold = 150;
		Scene.Do("tap reliveUI reliveBtn");
		Assert.False(ui.reliveUI.gameObject.activeSelf);
		Assert.Equal(50, player.gold);
		Assert.True(Scene.block());
		LevelManager.Instance.clearLevel();
		LevelManager.Instance.startGame();
		Scene.Frames(1);
		// A free revive turns the cost label into a video offer, and the relive goes through
		// without gold.
		player.freerevive = true;
		overflow();
		Assert.Equal("Watch a video", ui.reliveUI.costLable.text);
		Scene.Do("tap reliveUI reliveBtn");
		Assert.False(ui.reliveUI.gameObject.activeSelf);
		LevelManager.Instance.clearLevel();
		LevelManager.Instance.startGame();
		Scene.Frames(1);
		overflow();
		Scene.Do("tap reliveUI cancelBtn");
		Assert.True(ui.gameOverUI.gameObject.activeSelf);
		Assert.Equal(score, ui.gameOverUI.scoreLable.text);
		// Cancelling at the relive screen ends the round and saves it, counting one play.
		Assert.Equal(1, saved().statistics.getValue(AchievementType.PlayCount));
		Scene.Do("tap gameOverUI homeBtn");
		Assert.False(Scene.grid(0, 0));
		Assert.True(ui.gameUI.gameObject.activeSelf);
	}

	[Fact]
	public void TaskAdvancesUntilCompleteAndTheNextRoundTakesTheNextTask()
	{
		play();
		Scene.Do("key left");
		endRound();
		play();
		// The second round still carries the first task, at 1 of 5 from the first round's left
		// key.
		Assert.Equal("1/5", ui.levelUI.taskLable.text);
		for (int i = 0; i < 5; i++)
		{
			Scene.Do("key right");
		}
		// The label ends at 5/5 after starting at 1 and taking five presses.
		Assert.Equal("5/5", ui.levelUI.taskLable.text);
		endRound();
		play();
		// A completed task moves the next round to task 2, with the count back at 0.
		Assert.Equal(2, player.task.id);
		Assert.Equal(0, player.taskCurrentCount);
	}

	[Fact]
	public void BrowserShowsEachCubesStateAndWraps()
	{
		Scene.Do("tap gameUI playBtn");
		Assert.Contains("(selectBtn)", Scene.Show());
		Scene.Do("swipe left");
		// With 0 gold the 100-coin price shows in red.
		Assert.Contains("(puchseBtn_coin 100)", Scene.Show());
		Assert.Equal(Color.red, ui.cubeUI.puchseBtn_coin.GetComponentInChildren<UnityEngine.UI.Text>().color);
		Scene.Do("swipe left");
		Assert.Contains("(puchseBtn_activeCoin 5)", Scene.Show());
		Scene.Do("swipe left");
		Assert.Contains("(puchseBtn_rmb ￥ 6)", Scene.Show());
		Scene.Do("swipe left");
		Assert.Contains("(lockBtn) desLable=Ice: cold to the touch unlockLable=Unlocked by an event", Scene.Show());
		Scene.Do("swipe left");
		Assert.Contains("(lockBtn) desLable=Fire: hot unlockLable=Score 50 to unlock", Scene.Show());
		// A best score of 50 unlocks Fire. The next swipe left wraps to the first cube, and a
		// swipe right returns to Fire, now offered for 30 coins.
		player.statistics.setMaxScore(50);
		Scene.Do("swipe left");
		Assert.Contains("(selectBtn)", Scene.Show());
		Scene.Do("swipe right");
		Assert.Contains("(puchseBtn_coin 30)", Scene.Show());
		Assert.DoesNotContain("lockBtn", Scene.Show());
	}

	[Fact]
	public void BuyingChargesThePriceAndThePrizeScreenSharesOnceAndSelects()
	{
		Scene.Do("tap gameUI playBtn");
		Scene.Do("swipe left");
		Scene.Do("tap cubeUI puchseBtn_coin");
		Assert.False(player.hasCube(2));
		player.gold = 150;
		Scene.Do("tap cubeUI puchseBtn_coin");
		// The first tap fails for want of gold; with 150 the purchase costs 100, leaving 50.
		Assert.Equal(50, player.gold);
		Assert.True(saved().hasCube(2));
		Assert.Contains(1, player.achievements);
		Assert.Single(Engine.scene, g => g.GetComponent<GachaCubeRotation>() != null);
		Assert.Contains("desLable=Wood: warm and plain ShareLable=Coins+20", Scene.Show());
		Scene.Do("tap gachaUI shareBtn");
		Scene.Do("tap gachaUI shareBtn");
		// Sharing twice pays 20 only once: 50 becomes 70.
		Assert.Equal(70, player.gold);
		Assert.EndsWith("/gacha.jpg", ShareSDKManager.Instance.lastShare[2]);
		Scene.Do("tap gachaUI homeBtn");
		Assert.DoesNotContain(Engine.scene, g => g.GetComponent<GachaCubeRotation>() != null);
		Scene.Do("tap gameUI playBtn");
		Scene.Do("swipe right");
		Scene.Do("swipe right");
		Scene.Do("swipe right");
		// Three swipes right from cube 1 wrap to cube 4, which has a money price. The billing stub
		// answers unpaid, so the cube is not bought and the browser stays open.
		Scene.Do("tap cubeUI puchseBtn_rmb");
		Assert.False(player.hasCube(4));
		Assert.True(ui.cubeUI.gameObject.activeSelf);
		Scene.Do("swipe right");
		player.activeCoint = 5;
		// One more swipe right reaches cube 3, priced at 5 active coins, which leaves 0.
		Scene.Do("tap cubeUI puchseBtn_activeCoin");
		Assert.Equal(0, player.activeCoint);
		Scene.Do("tap gachaUI selectBtn");
		Scene.Do("tap ctrSelectUI dragBtn");
		Assert.Equal(3, player.cubeID);
		Assert.Equal("stone", LevelManager.Instance.cubeName);
		Assert.True(ui.levelUI.gameObject.activeSelf);
	}

	[Fact]
	public void DailyTaskShowsProgressPaysOnceAndResetsOnANewDay()
	{
		DailyTask today = ConfigManager.Instance.getDailyTaskByID(ConfigManager.Instance.getDailyCfgByDay((int)DateTime.Now.DayOfWeek).taskID);
		Assert.Same(today, DailyTaskManager.Instance.todayTaskData);
		GameManager.Instance.setDailyValue(today.targetValue - 1, true);
		ui.dailyTaskUI.open();
		// One short of the target shows the progress and the unreceived button.
		Assert.Contains("FinishTaskLable=" + (today.targetValue - 1) + "/" + today.targetValue + " (UnReceiveBtn)", Scene.Show());
		GameManager.Instance.setDailyValue(today.targetValue, true);
		ui.dailyTaskUI.open();
		Scene.Do("tap dailyTaskUI ReceiveBtn");
		ui.dailyTaskUI.open();
		// A second ReceiveReward after the tap must not pay again: saved coins equal one reward.
		DailyTaskManager.Instance.ReceiveReward();
		Assert.False(ui.dailyTaskUI.gameObject.activeSelf);
		Assert.Equal(today.reward, saved().activeCoint);
		// An old date makes the restart see a new day, which clears the value and the rewarded
		// flag.
		player.dailyDay = "2000-01-01";
		GameManager.Instance.saveData();
		Scene.Start(dir, 1);
		Assert.Equal(0, player.dailyValue);
		Assert.False(player.dailyRewarded);
	}

	[Fact]
	public void AchievementsAreUnlockedOnce()
	{
		play();
		endRound();
		Assert.Equal(new List<int> { 2 }, saved().achievements);
		play();
		endRound();
		AchievementManager.Instance.SubmitByType(AchievementType.PlayCount);
		// Another round and a direct submit leave achievement 2 listed only once.
		Assert.Equal(new List<int> { 2 }, saved().achievements);
	}

	[Fact]
	public void PrizeModelAndGlowTurnBySpeedPerSecond()
	{
		var model = new GameObject().AddComponent<GachaCubeRotation>().transform;
		var glow = new GameObject().AddComponent<GachaEffectRotation>();
		glow.speed = new Vector3(0, 0, 30);
		Scene.Frames(1);
		// 30 degrees per second after one frame means each frame here stands for one second; the
		// third argument compares to one decimal place.
		Assert.Equal(30, glow.transform.rotation.eulerAngles.z, 1);
		// The intro adds one turn of speed over its first second.
		Scene.Frames(1);
		Assert.Equal(30, model.rotation.eulerAngles.y, 1);
		Scene.Frames(1);
		// Once the intro is over, the model turns a steady 10 degrees per frame, from 30 to 40.
		Assert.Equal(40, model.rotation.eulerAngles.y, 1);
	}
}
