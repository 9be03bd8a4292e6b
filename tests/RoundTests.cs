/*
 * Drives whole rounds through the Game base class and checks what they produce. Each test calls
 * play(), then feeds input through Scene.Do strings, Scene.Frames and the drop, paint and fill
 * helpers. It reads results from score, landed(), UI labels and LevelManager.Instance.
 * Eight-letter strings give piece colours by index, and landed() yields four letters, with '.'
 * where nothing is expected.
 */
using MagicCube;
using Lean.Touch;
using UnityEngine;
using Xunit;

public class RoundTests : Game
{
	[Fact]
	public void TurnedBlockLandsItsFrontAndThreeOfAColourClearAndScore()
	{
		play();
		Scene.Do("key left");
		// After a left turn pieces 1, 5, 3, 7 face front: three reds and a yellow.
		drop("GRGRGRGY");
		Assert.Equal("3", score);
		Assert.Equal(".Y..", landed());
		Assert.Equal("1/5", ui.levelUI.taskLable.text);
	}

	[Fact]
	public void FiveTurnsOneWayLandTheSameFaceAsOneAndRightTurnsCountDown()
	{
		play();
		// Five quarter turns equal one: with RYGBRYGB, pieces 1, 5, 3, 7 give Y, Y, B, B, matching
		// the single-turn order the first test traces.
		for (int i = 0; i < 5; i++)
		{
			Scene.Do("key left");
		}
		drop("RYGBRYGB");
		Assert.Equal("YYBB", landed());
		// Turning right from there brings pieces 0, 4, 2, 6 (R, R, G, G) to the front, which the
		// second landing row must show.
		Scene.Do("key right");
		drop("RYGBRYGB");
		Assert.Equal("RRGG", landed(2));
	}

	[Fact]
	public void ChainedDropsAddComboBonusAndCleanAllAsTheCommentsSay()
	{
		play();
		// Each all-red drop raises the score by 8, 8, 9, 10 and then 13.
		int[] scores = { 8, 16, 25, 35, 48 };
		foreach (int expected in scores)
		{
			drop("RRRRRRRR");
			Assert.Equal(expected.ToString(), score);
		}
		Assert.Equal("+3", ui.levelUI.prizeLable.text);
		Assert.Equal("+6", ui.levelUI.cleanAllLable.text);
		Assert.Equal("x5", ui.levelUI.comboLable.text);
	}

	[Fact]
	public void CountdownDropsTheBlockAndTenDropsRaiseTheLevel()
	{
		play();
		paint("RRRRRRRR");
		// No drop is issued here, so the 8 points must come from the countdown expiring; with the
		// nine loop drops that makes ten blocks before the level is checked.
		Scene.Frames(7.5f);
		Assert.Equal("8", score);
		for (int i = 1; i < 10; i++)
		{
			Assert.Equal(0, LevelManager.Instance.level);
			drop("RRRRRRRR");
		}
		Assert.Equal(1, LevelManager.Instance.level);
	}

	[Fact]
	public void TenChainLaughsAndPaysBonusGoldAndItsEndCries()
	{
		play();
		// Nine chained drops must not yet laugh or pay gold; only the tenth does.
		for (int i = 0; i < 9; i++)
		{
			drop("RRRRRRRR");
		}
		Assert.False(ui.expressionUI.laugh[0].activeSelf);
		Assert.Equal(0, player.gold);
		drop("RRRRRRRR");
		Assert.True(ui.expressionUI.laugh[0].activeSelf);
		Assert.Equal(1, player.gold);
		Assert.Equal("+1", ui.assetUI.goldAddLable.text);
		drop("RYGBRYGB");
		Assert.True(ui.expressionUI.cry[0].activeSelf);
		Assert.False(ui.expressionUI.laugh[0].activeSelf);
	}

	[Fact]
	public void GoldPowerPaysAndClockPowerStopsTheCountdown()
	{
		play();
		paint("YYYYRRRR");
		// The power is attached to the block's first child before the drop lands it.
		Scene.block().transform.GetChild(0).GetComponent<Cube>().setPower(new GameObject("power"));
		Scene.Do("key down");
		Assert.Equal(1, player.gold);
		paint("BBBBRRRR");
		Scene.block().transform.GetChild(0).GetComponent<Cube>().setPower(new GameObject("power"));
		Scene.Do("key down");
		string time = ui.levelUI.timeLable.text;
		// The time label must stay frozen over nine frames, and no block may land on its own.
		Scene.Frames(9);
		Assert.Equal(time, ui.levelUI.timeLable.text);
		Assert.Equal("....", landed());
	}

	[Fact]
	public void PauseHoldsTheRoundUntilResumed()
	{
		play();
		Scene.Do("tap levelUI pauseBtn");
		Assert.True(ui.pauseUI.gameObject.activeSelf);
		Scene.Do("key down");
		Scene.Frames(9);
		Assert.Equal("....", landed());
		Scene.Do("tap pauseUI resumeBtn");
		Scene.Do("key down");
		Assert.False(ui.pauseUI.gameObject.activeSelf);
		Assert.NotEqual("....", landed());
	}

	[Fact]
	public void DragAndSwipeTurnOrDropOnlyPastTheirThresholds()
	{
		play();
		Scene.Do("drag -20 0");
		Assert.Equal(0, Scene.block().transform.rotation.eulerAngles.y, 1);
		// With dpad at 1, the same -20 drag that did nothing before now turns the block 90
		// degrees.
		GameManager.Instance.setting.dpad = 1;
		Scene.Do("drag 10 0");
		Scene.Do("drag 20 -15");
		Scene.Do("up");
		Assert.Equal(0, Scene.block().transform.rotation.eulerAngles.y, 1);
		Scene.Do("drag -20 0");
		Assert.Equal(90, Scene.block().transform.rotation.eulerAngles.y, 1);
		paint("RYGBRYGB");
		// A swipe with more sideways than downward travel must neither land the block nor leave it
		// turned; the steeper swipe below lands it.
		LeanTouch.OnFingerSwipe(new LeanFinger { SwipeDelta = new Vector2(150, -100) });
		Scene.Frames(1);
		Assert.Equal(0, Scene.block().transform.rotation.eulerAngles.y, 1);
		Assert.Equal("....", landed());
		LeanTouch.OnFingerSwipe(new LeanFinger { SwipeDelta = new Vector2(100, -150) });
		Scene.Frames(1);
		Assert.Equal("RYGB", landed());
		paint("RYGBRYGB");
		Scene.Do("drag 5 -20");
		Assert.Equal("RYGB", landed(2));
	}

	[Fact]
	public void RoundEndsOnlyWhenAColumnHasFewerThanTwoFreeCells()
	{
		play();
		fill(4);
		drop("GBBGGBBG");
		Assert.False(ui.reliveUI.gameObject.activeSelf);
		// An empty 2x2 grid counts as over, while null does not.
		Assert.True(LevelManager.Instance.isGameOver(new MagicCube.Grid[2, 2]));
		Assert.False(LevelManager.Instance.isGameOver(null));
		drop("RYGBRYGB");
		Assert.True(ui.reliveUI.gameObject.activeSelf);
	}

	[Fact]
	public void RemoveByColorRemoveAllCubeAndClearLevel()
	{
		play();
		drop("RYGBRYGB");
		// Removing colour 0 clears the red piece and scores 1 point.
		LevelManager.Instance.removeByColor(0);
		Assert.Equal(".YGB", landed());
		Assert.Equal("1", score);
		LevelManager.Instance.removeAllCube();
		Assert.Equal("....", landed());
		Assert.Equal(0, Scene.block().transform.childCount);
		LevelManager.Instance.clearLevel();
		// After clearLevel, both the grid cell and the block must test false as Unity objects.
		Assert.False(Scene.grid(0, 0));
		Assert.False(Scene.block());
	}
}
