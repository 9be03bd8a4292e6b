using System;
using System.IO;
using UnityEngine;
using MagicCube;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the start's own scene, with a save folder of its own.
public abstract class Game : IDisposable
{
	protected string dir = Path.Combine(Path.GetTempPath(), "magiccube-" + Guid.NewGuid());

	protected Game()
	{
		Scene.Start(dir, 1);
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	protected static Player player
	{
		get { return GameManager.Instance.player; }
	}

	protected static UIManager ui
	{
		get { return UIManager.Instance; }
	}

	protected static string score
	{
		get { return ui.levelUI.scoreLable.text; }
	}

	// Home, the browser's select, and the control asked before a first game.
	protected static void play()
	{
		Scene.Do("tap gameUI playBtn");
		Scene.Do("tap cubeUI selectBtn");
		if (ui.ctrSelectUI.gameObject.activeSelf)
		{
			Scene.Do("tap ctrSelectUI swipeBtn");
		}
	}

	// Colours the block's eight pieces by index, R Y G B.
	protected static void paint(string colours)
	{
		for (int i = 0; i < 8; i++)
		{
			Scene.block().transform.GetChild(i).GetComponent<Cube>().setColor("RYGB".IndexOf(colours[i]));
		}
	}

	protected static void drop(string colours)
	{
		paint(colours);
		Scene.Do("key down");
	}

	// The bottom two rows, left to right: row 0, then row 1.
	protected static string landed(int row = 0)
	{
		string s = "";
		for (int i = 0; i < 4; i++)
		{
			Cube cube = Scene.grid(i % 2, row + i / 2).cube;
			s += cube ? "RYGB"[cube.cubeColor] : '.';
		}
		return s;
	}

	// Fills the bottom rows with red and yellow in a checkerboard, so nothing clears.
	protected static void fill(int rows)
	{
		for (int y = 0; y < rows; y++)
		{
			for (int x = 0; x < 2; x++)
			{
				var cube = new GameObject().AddComponent<Cube>();
				cube.setColor((x + y) % 2);
				cube.setGrid(Scene.grid(x, y), 0);
			}
		}
	}

	// A drop that leaves a column one free cell.
	protected static void overflow()
	{
		fill(5);
		drop("GBBGGBBG");
	}

	protected Player saved()
	{
		return JsonUtility.FromJson<Player>(File.ReadAllText(Path.Combine(dir, "player.json")));
	}
}
