/*
 * Runs one round of a falling-block puzzle: a 2×2×2 cluster of eight coloured cubes spawns above a
 * grid of cells, the player turns it about the vertical axis with keys, drags or swipes, and it
 * drops on command or when a per-level countdown ends. On a drop, the four cubes facing the front
 * settle into the lowest free cells of columns 0 and 1. Update drives a small state machine. While
 * gaming, it animates the turn and runs the countdown, then waits until every placed cube stands
 * before it flood-fills for same-coloured groups of three or more, removes them, scores combos and
 * bonuses, and lets cubes above gaps fall. Results feed the task, statistics, gold and UI
 * singletons; startGame must run before play, and clearLevel tears the board down.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.MiniJam;
using System.Collections.Generic;
using BJ;
using MoreMountains.Tools;
using MagicCube;
using MagicCube.Data;
using UnityEngine.Advertisements;
using MagicCube.Utils;

namespace MagicCube
{
public class LevelManager : MoreMountains.Tools.PersistentSingleton<LevelManager>
{
	/// <summary>
	/// Removal sounds are played in turn: currentAudio indexes this array and wraps with a modulo
	/// after each play.
	/// </summary>
	public UnityEngine.AudioClip[] removeAudio;
	private int currentAudio;
	public UnityEngine.AudioClip swipeAudio;
	/// <summary>
	/// Parent object of the eight cubes in the current cluster; it is null between a drop or revive
	/// and the next createBigCube, and input handlers ignore input while it is null.
	/// </summary>
	private GameObject bigObj;
	//每次旋转设置一次
	private Vector3 targetRotate;

	/// <summary>
	/// Rotation at the start of the current turn animation; GameState_Gaming interpolates from it
	/// to targetRotate.
	/// </summary>
	private Vector3 startRotate;

	private float currentRotateTime;

	private bool isRotate;

	public float rotateTime = 1f;

	public int xSize;

	public int ySize;

	/// <summary>
	/// Cells indexed [column, row]; row 0 is the lowest, because createGrid places row j at
	/// gridPos.y + 1 + j.
	/// </summary>
	private Grid[,] grids;

	/// <summary>
	/// Chance, out of 10000, that a removal round puts a power on a random cube; the default of 50
	/// is 0.5%.
	/// </summary>
	public int GoldRewardRandomMax = 50;

	/// <summary>
	/// Subtracted from the current chance after each power is placed; with the defaults 50 and 5,
	/// the chance reaches 0 after ten powers.
	/// </summary>
	public int GoldRewardRandomReduce = 5;
	/// <summary>
	/// Combo count at which bonus gold, the combo explosion effect and faster music start.
	/// </summary>
	public const int BonusMinClearCount = 10;
	public int GoldReward = 1;

	public string[] powerPreNames;

	public string cubeName = "cube";

	private List<Cube> bigCube = new List<Cube>();

	private int indexRef;

	/// <summary>
	/// One row per quarter turn (0°, 90°, 180°, 270° about y). Each row lists which of the eight
	/// cubes in pos faces the front in slots 0..3, and slot k lands in cell (k % 2, k / 2). Row 0
	/// picks cubes 0–3, the z = -0.5 face.
	/// </summary>
	private int[,] cubeIndexRef = new int[,]
	{
		{ 0, 1, 2, 3 },
		{ 1, 5, 3, 7 },
		{ 5, 4, 7, 6 },
		{ 4, 0, 6, 2 }
	};

	private int[,] cubeBackIndexRef = new int[,]
	{
		{ 4, 5, 6, 7 },
		{ 0, 4, 2, 6 },
		{ 1, 0, 3, 2 },
		{ 5, 1, 7, 3 }
	};

	/// <summary>
	/// Corner offsets of the eight cubes around the cluster centre; the index into this array is
	/// the cube index used by cubeIndexRef.
	/// </summary>
	private Vector3[] pos = new Vector3[] {
		new Vector3(- 0.5f, -0.5f, -0.5f),
		new Vector3(+ 0.5f, -0.5f, -0.5f),
		new Vector3(- 0.5f, +0.5f, -0.5f),
		new Vector3(+ 0.5f, +0.5f, -0.5f),
		new Vector3(- 0.5f, -0.5f, +0.5f),
		new Vector3(+ 0.5f, -0.5f, +0.5f),
		new Vector3(- 0.5f, +0.5f, +0.5f),
		new Vector3(+ 0.5f, +0.5f, +0.5f)
	};

	/// <summary>
	/// Resting point of the cluster before it drops; createBigCube recomputes it from gridPos and
	/// ySize.
	/// </summary>
	private Vector3 startPos = new Vector3(0,17,0);

	public Vector3 gridPos = new Vector3(0, 0, 0);

	public float countdownTime = 3f;

	//下落的CD时间
	public float fallBigCD = 0.2f;

	/// <summary>
	/// Revives left in this round; overGame offers one while it is above zero, and startGame resets
	/// it to 1.
	/// </summary>
	private int reliveCount = 1;

	public int reviveCost = 100;

	public int comboMaxBonusCoin = 1;

	private int combo;

	/// <summary>
	/// Sum of combo bonus points earned in the current combo; it sets the clean-all bonus and is
	/// cleared when the combo breaks.
	/// </summary>
	private int comboScoreRecord;

	private int maxCombo;

	/// <summary>
	/// Set by every drop; the next removal check either clears it (something was removed) or breaks
	/// the combo (nothing was).
	/// </summary>
	private bool checkCombo = false;

	/// <summary>
	/// Current power chance out of 10000; it starts at GoldRewardRandomMax and shrinks with each
	/// power placed.
	/// </summary>
	private int CurrentGoldRewardRandom;

	public int minCleanAllSocre = 4;

	private int clearPrize;

	/// <summary>
	/// Cube index (into pos and bigCube) that falls into each of the four target slots for the
	/// current rotation.
	/// </summary>
	private int[] cubeIndex;

	private int score;

	private int gold;

	private float countdown;

	private float currentFallBigCD;

	private bool isCountDown;

	private int gameState;

	[HideInInspector]
	public int level;
	private int fallCount;

	/// <summary>
	/// Requests a removal pass in GameState_Gaming. Drops, falls, removals and revives set it, and
	/// a pass that removes nothing clears it.
	/// </summary>
	private bool isCheckRemove;

	/// <summary>
	/// Blocks further drag input until the finger lifts, a turn finishes, the game resumes or a new
	/// cluster spawns.
	/// </summary>
	private bool isDrag;

	private bool isRelive;

	private float gameTime;
	private int gameTimeSec;

	private int rotateLeftCount;

	private int rotateRightCount;

	private int redRemoveCount;

	private int yellowRemoveCount;

	private int greenRemoveCount;

	private int blueRemoveCount;

	private int cubeRemoveCount;

	private int cleanUpCount;

	private int remove6Count;

	private int remove8Count;

	private void Start()
	{
	}

	//首次打开游戏时打开
	public void startFirstGame()
	{
		UIManager.Instance.ctrSelectUI.open();
	}

	//点击开始游戏
	public void startGame()
	{
		// A second call during play is ignored, so a running round is not reset.
		if (gameState == GameState.GAMING)
		{
			return;
		}
		gameState = GameState.GAMING;
		gameTime = 0;
		gameTimeSec = 0;
		gold = 0;
		score = 0;
		level = 0;
		fallCount = 0;
		reliveCount = 1;
		isRelive = false;
		combo = 0;
		comboScoreRecord = 0;
		maxCombo = 0;
		clearPrize = 0;
		rotateRightCount = 0;
		rotateLeftCount = 0;
		redRemoveCount = 0;
		yellowRemoveCount = 0;
		greenRemoveCount = 0;
		blueRemoveCount = 0;
		cubeRemoveCount = 0;
		remove6Count = 0;
		remove8Count = 0;
		cleanUpCount = 0;
		currentFallBigCD = 0.0f;

		CurrentGoldRewardRandom = GoldRewardRandomMax;

		var cubeID = GameManager.Instance.player.cubeID;  

		// A negative cubeID means "random": pick one of the owned IDs. This needs at least one
		// owned ID, because Random.Range(0, 0) returns 0.
		if(cubeID < 0) {
			var index = UnityEngine.Random.Range(0, GameManager.Instance.player.ownerCubeIDs.Count);
			cubeID = GameManager.Instance.player.ownerCubeIDs[index];
		}

		var cubeItem = ConfigManager.Instance.getCubeItemByID(cubeID);

		cubeName = cubeItem.name;

		InitExportEffect(cubeItem);

		GameManager.Instance.getNewTask();		

		// The grid must exist before createBigCube, and gameState must already be GAMING, or
		// createBigCube returns without spawning.
		createGrid();

		createBigCube();

		UIManager.Instance.levelUI.open();

		UIManager.Instance.levelUI.setScore(0);

		UIManager.Instance.taskUI.open(1);

		MoreMountains.Tools.PersistentSingleton<AdmobManager>.Instance.ShowBanner();
	}

	/// <summary>
	/// Loads the explosion prefab for the chosen cube skin into the pool. The combo pool is
	/// reloaded only when the skin names a combo effect; otherwise it keeps whatever prefab it had.
	/// </summary>
	public void InitExportEffect(CubeItem item) {
		var go = GameManager.Instance.getPrefab("explode/" + item.explode);
		ExplodePooler.GameObjectToPool = go;
        ExplodePooler.Init();

		if(ComboBonusEffectPooler != null && !string.IsNullOrEmpty(item.comboEffect)) {
			var go1 = GameManager.Instance.getPrefab("explode/" + item.comboEffect);
			ComboBonusEffectPooler.GameObjectToPool = go1;
        	ComboBonusEffectPooler. Init();
		}
	}

	//点击暂停游戏
	public void pauseGame()
	{
		if (gameState != GameState.GAMING)
		{
			return;
		}
		gameState = GameState.PAUSE;
		UIManager.Instance.pauseUI.open();
	}

	//点击恢复游戏
	public void resumeGame()
	{
		if (gameState == GameState.GAMING)
		{
			return;
		}
		gameState = GameState.GAMING;
		isDrag = false;
	}

	public void cancelRelive()
	{
		UIManager.Instance.reliveUI.CancelRelive();
	}

	//点击复活游戏
	public void reliveGame()
	{
		isRelive = true;

		if (bigCube != null)
		{
			for (int i = 0; i < bigCube.Count; i++)
			{
				Cube cube = bigCube[i];
				if (cube != null)
				{
					GameObject.Destroy(cube.gameObject);
				}
			}

			bigCube.Clear();

			GameObject.Destroy(bigObj);
			bigObj = null;
		}

		UIManager.Instance.levelUI.open();
		int c = UnityEngine.Random.Range(0, CubeColor.Colors.Length - 1);
		Vector3 audioPos = Vector3.zero;
		HashSet<string> removeSet = new HashSet<string>();
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				Grid grid = grids[i, j];
				// Range(0, 100) yields 0..99, so roll <= 50 removes each cube with a 51 in 100
				// chance.
				int roll = UnityEngine.Random.Range(0, 100);
				if (grid.cube && roll <= 50)
				{
					string key = getKey(i, j);
					removeSet.Add(key);
				}
			}
		}
		// Removals from a revive add no score and no colour counts; only the effect and the sound
		// play.
		foreach (string key in removeSet)
		{
			int[] xy = gridXYBySet(key);
			int x = xy[0];
			int y = xy[1];
			audioPos.x = x;
			audioPos.y = y;
			if (grids[x, y].cube)
			{
				StartCoroutine(createRemoveEffect(grids[x, y].transform.position, false, grids[x, y].cube.cubeColor));
				UnityEngine.Object.Destroy(grids[x, y].cube.gameObject);
				grids[x, y].cube = null;
			}
		}
		if (!audioPos.Equals(Vector3.zero))
		{
			SoundManager.Instance.PlaySound(this.removeAudio[this.currentAudio], audioPos, 1f);
			this.currentAudio = (this.currentAudio + 1) % this.removeAudio.Length;
		}
		// Survivors may now hang over gaps, so a removal/fall pass is requested.
		isCheckRemove = true;
		// State must be GAMING before createBigCube, which returns at once in any other state.
		gameState = GameState.GAMING;
		createBigCube();

		processTaskUseRelive();
	}

	//游戏结束的时间点
	public void showGameOver()
	{
		// Folds this round's counters into the saved statistics. gameTime is truncated to whole
		// seconds, so 61.9 becomes 61.
		int playTime = (int)gameTime;

		GameManager.Instance.player.statistics.AddPlayTime(playTime);

		GameManager.Instance.player.statistics.setMaxCombo(maxCombo);

		GameManager.Instance.player.statistics.AddEliminateCount(cubeRemoveCount);

		GameManager.Instance.player.statistics.AddEliminateRedCount(redRemoveCount);

		GameManager.Instance.player.statistics.AddEliminateYellowCount(yellowRemoveCount);

		GameManager.Instance.player.statistics.AddEliminateGreenCount(greenRemoveCount);

		GameManager.Instance.player.statistics.AddEliminateBlueCount(blueRemoveCount);

		GameManager.Instance.player.statistics.AddCleanUpCount(cleanUpCount);

		GameManager.Instance.player.statistics.AddTotalScore(score);

		GameManager.Instance.player.statistics.AddPlayCount(1);

		GameManager.Instance.player.statistics.AddEliminate6Count(remove6Count);

		GameManager.Instance.player.statistics.AddEliminate8Count(remove8Count);

		GameManager.Instance.player.statistics.setMaxScore(score);

		// Score tasks add this round's score to the daily value, while Combo and Mania tasks keep
		// only the best value reached.
		if (MoreMountains.Tools.PersistentSingleton<DailyTaskManager>.Instance.todayTaskData.type == DailyTaskType.Score)
		{
			GameManager.Instance.setDailyValue(GameManager.Instance.player.dailyValue + score, true);
		}
		else if (MoreMountains.Tools.PersistentSingleton<DailyTaskManager>.Instance.todayTaskData.type == DailyTaskType.Combo)
		{
			if (maxCombo >= GameManager.Instance.player.dailyValue)
			{
				GameManager.Instance.setDailyValue(maxCombo, true);
			}

		}
		else if (MoreMountains.Tools.PersistentSingleton<DailyTaskManager>.Instance.todayTaskData.type == DailyTaskType.Mania)
		{
			if (score >= GameManager.Instance.player.dailyValue)
			{
				GameManager.Instance.setDailyValue(score, true);

			}
		}

		processTaskMaxCombo(maxCombo);

		// These end-of-round tasks are judged on the round's totals. Rotate-left-only credits any
		// round with no right turns, including a round with no turns at all.
		processTaskRotateLeftOnly();

		processTaskRotateRightOnly();
		processTaskNoRedRemove();
		processTaskNoYellowRemove();
		processTaskNoGreenRemove();
		processTaskNoBlueRemove();
		processTaskNoCubeRemove();

		processTaskStartGameTimes();

		UIManager.Instance.gameOverUI.open(score, redRemoveCount, yellowRemoveCount, greenRemoveCount, blueRemoveCount, gold);
		UIManager.Instance.levelUI.close();
		GameManager.Instance.saveData();
		AchievementManager.Instance.SubmitAll();

		if (gold > 0)
		{
			gold = 0;
		}
	}

	/// <summary>
	/// Entering OVER stops GameState_Gaming from running. The first game over offers a revive; once
	/// reliveCount reaches 0, later ones go straight to the results.
	/// </summary>
	private void overGame()
	{
		if (gameState == GameState.OVER)
		{
			return;
		}

		gameState = GameState.OVER;

		if (reliveCount > 0)
		{
			if (GameManager.Instance.player.freerevive)
			{
				// freerevive 为true时，就看免费的复活广告
				UIManager.Instance.reliveUI.open(1);
			}
			else
			{
				UIManager.Instance.reliveUI.open(0);
			}
		}
		else
		{
			showGameOver();
		}
		// This is decremented after the check, so with reliveCount 1, the first game over opens
		// the revive UI and the next one shows game over.
		reliveCount--;
	}

	//播放爆炸动画和音效
	public void removeAllCube()
	{
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{

				if (grids[i, j].cube)
				{
					StartCoroutine(createRemoveEffect(grids[i, j].transform.position, false, grids[i, j].cube.cubeColor));
					GameObject.Destroy(grids[i, j].cube.gameObject);
					grids[i, j].cube = null;
				}
			}
		}

		for (int i = 0; i < bigCube.Count; i++)
		{
			if (bigCube[i])
			{
				StartCoroutine(createRemoveEffect(bigCube[i].transform.position, false, bigCube[i].cubeColor));

				GameObject.Destroy(bigCube[i].gameObject);

				bigCube[i] = null;
			}
		}

		SoundManager.Instance.PlaySound(this.removeAudio[this.currentAudio],Vector3.zero,1.0f);
		this.currentAudio = (this.currentAudio + 1)%(this.removeAudio.Length);
	}

	/// <summary>
	/// gs is the 2×2 result of getFreeGrids. Any null slot means a column has fewer than two free
	/// cells, so the cluster cannot land; a null array counts as not over.
	/// </summary>
	public bool isGameOver(Grid[,] gs)
	{
		if (gs == null)
		{
			return false;
		}
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				if (gs[i, j] == null)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// levelUP holds cumulative drop counts, since fallCount is never reset. At level 0 with
	/// levelUP[0] = 5, the fifth drop raises the level. At the last level, drops are no longer
	/// counted.
	/// </summary>
	public void addFallCount()
	{
		int max = CubeLevel.levelUP.Length - 1;
		if (level >= max)
		{
			level = max; 
			return;
		}
		int levelUP = CubeLevel.levelUP[this.level];
		this.fallCount++;
		if (this.fallCount >= levelUP)
		{
			this.level++;
			if (level >= max)
			{
				level = max;
			}
		}
	}

	/// <summary>
	/// Drops the cluster: the front four cubes are handed to the lowest two free cells of each
	/// column, the back four are destroyed, and a new cluster spawns.
	/// </summary>
	public void fallBigCube()
	{

		// The cooldown equals the spawn tween time, so the cluster cannot drop before it reaches
		// startPos.
		if (currentFallBigCD > 0) {
			return;
		}

		// Cubes still moving would make the free-cell scan stale, so the drop waits until every
		// placed cube stands.
		if (!isCubeAllStand())
		{
			return;
		}
		Grid[,] freeGrids = getFreeGrids();
		// Marks this drop for combo judging in the next removal pass.
		checkCombo = true;

		bool isOver = isGameOver(freeGrids);
		if (isOver)
		{
			return;
		}

		addFallCount();
		int[] backIndex = new int[4];
		for (int i = 0; i < backIndex.Length; i++)
		{
			backIndex[i] = cubeBackIndexRef[indexRef, i];
		}
		// Snaps to the target angle in case a turn animation is still running, so the visible
		// cubes match cubeIndex.
		bigObj.transform.rotation = Quaternion.Euler(targetRotate);
		for (int j = 0; j < bigCube.Count; j++)
		{
			Cube cube = bigCube[j];
			bool unplaced = true;
			// Detaching keeps the cube alive when bigObj is destroyed below.
			cube.transform.parent = null;
			for (int k = 0; k < cubeIndex.Length; k++)
			{
				if (cubeIndex[k] == j)
				{
					// Slot k maps to column k % 2 and row k / 2; for example, slot 3 goes to (1,
					// 1), the upper cell of column 1.
					int gridX = getGridX(k);
					int gridY = getGridY(k);
					Grid grid = freeGrids[gridX, gridY];
					cube.name = "cube:" + gridX + "," + gridY;
					// The "Cube" tag is what lets clearLevel find placed cubes.
					cube.tag = "Cube";
					cube.setGrid(grid, 0.2f);
					unplaced = false;
				}
			}
			if (unplaced)
			{
				GameObject.Destroy(cube.gameObject);
			}
		}
		SoundManager.Instance.PlaySound(this.swipeAudio, this.bigObj.transform.position, 1f);
		if (isOver)
		{
			return;
		}
		bigCube.Clear();

		GameObject.Destroy(bigObj);

		bigObj = null;
		isCheckRemove = true;

		processTaskFallCube();

		createBigCube();
	}

	/// <summary>
	/// Scans columns 0 and 1 from the bottom and keeps the first two empty cells of each, lower one
	/// first. Slots stay null when a column has fewer than two empty cells.
	/// </summary>
	private Grid[,] getFreeGrids()
	{
		Grid[,] freeGrids = new Grid[2, 2];
		int leftCount = 0;
		for (int i = 0; i < ySize; i++)
		{
			Grid grid = grids[0, i];
			if (grid.cube == null)
			{
				freeGrids[0, leftCount] = grid;
				leftCount++;
				if (leftCount > 1)
				{
					break;
				}
			}
		}
		int rightCount = 0;
		for (int j = 0; j < ySize; j++)
		{
			Grid grid = grids[1, j];
			if (grid.cube == null)
			{
				freeGrids[1, rightCount] = grid;
				rightCount++;
				if (rightCount > 1)
				{
					break;
				}
			}
		}
		return freeGrids;
	}

	//随机方块的颜色
	private int randomCubeColor()
	{
		// colorCount[level] caps how many of the four colour prefabs can appear at this level; it
		// must not exceed 4.
		return UnityEngine.Random.Range(0, CubeLevel.colorCount[level]);
	}

	//下落时间
	private float getFallTime()
	{
		// Seconds the player gets before the cluster drops on its own at the current level.
		return CubeLevel.fallTime[level];
	}

	// 创建大方块
	public void createBigCube()
	{
		if (gameState != GameState.GAMING)
		{
			return;
		}

		// 先把大方块起始位置移动到棋盘的中间上方
		startPos.x = gridPos.x;
		// Centred on the grid's x, so the cubes at x ∓ 0.5 line up with columns 0 and 1. The
		// bottom layer at -0.5 sits one unit above the top row at gridPos.y + ySize.
		startPos.y = gridPos.y + ySize + 1.5f;
		startPos.z = gridPos.z + 0;

		bigCube = new List<Cube>();
		GameObject[] prefabs = new GameObject[4];

		for (int i = 0; i < prefabs.Length; i++)
		{
			prefabs[i] = GameManager.Instance.getPrefab("cube/" + cubeName + "/color" + i);
		}

		bigObj = new GameObject();

		for (int i = 0; i < pos.Length; i++)
		{
			int color = randomCubeColor();
			// The cube spawns around the world origin, then is parented to bigObj, which is still
			// at the origin, so its local offset equals pos[i].
			GameObject obj = GameObject.Instantiate(prefabs[color], pos[i], Quaternion.identity);
			Cube cube = obj.AddComponent<Cube>();
			cube.setColor(color);
			cube.name = "cube:" + i;
			bigCube.Add(cube);
			cube.transform.parent = bigObj.transform;
			bigObj.name = "bigObj";
		}

		// 把大方块的位置一下子移动到天空上
		bigObj.transform.position = startPos + new Vector3(0, 5, 0);

		// 然后开始下落动画
		moveBigObj(bigObj);

		targetRotate = Vector3.zero;

		// A new cluster always starts unrotated, with row 0 of cubeIndexRef.
		setCubeIndexByRotate(new Vector3(0, 0, 0));

		startCountDown();

		isDrag = false;

		isRotate = false;

		currentFallBigCD = fallBigCD;
	}

	private void moveBigObj(GameObject obj)
	{
		// iTween moves the cluster from five units above down to startPos over fallBigCD seconds.
		iTween.MoveTo(obj, this.startPos, fallBigCD);
	}

	private void startCountDown()
	{
		// Restarts the countdown; this is also how a countdown stopped by a time-stop power
		// resumes.
		countdown = getFallTime();
		isCountDown = true;
	}

	public void createGrid()
	{
		grids = new Grid[xSize, ySize];
		GameObject prefab = GameManager.Instance.getPrefab("grid");
		Vector3 v = new Vector3(0, 0, 0);
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				// Column i sits at gridPos.x - 0.5 + i, so columns 0 and 1 are centred at -0.5 and
				// +0.5 around gridPos.x.
				v.x = gridPos.x + (-0.5f) + i;
				v.y = gridPos.y + 1.0f + j;
				v.z = gridPos.z;

				GameObject obj = GameObject.Instantiate(prefab, v, Quaternion.identity);
				grids[i, j] = obj.GetComponent<Grid>();
				obj.name = "gird " + i + "_" + j;
			}
		}
	}

	/// <summary>
	/// Starts a 90° turn and updates the landing mapping immediately, so a drop during the
	/// animation uses the new orientation.
	/// </summary>
	private void rotateBigObj(Vector3 angle)
	{
		if (!isRotate) {
			// The swipe sound plays only when no turn is already animating, so quick repeated
			// turns do not stack sounds.
			SoundManager.Instance.PlaySound(this.swipeAudio, this.bigObj.transform.position, 1.0f);
		}
		

		startRotate = targetRotate;
		// Angles accumulate without wrapping, for example 90 + 90 + 90 + 90 = 360.
		// setCubeIndexByRotate folds them, and the Euler interpolation takes the direct path
		// between the two values.
		targetRotate = targetRotate + angle;
		currentRotateTime = 0;
		isRotate = true;

		setCubeIndexByRotate(targetRotate);
		processTaskRotateCube();
		// Negative y (right arrow or swipe right) counts as a right turn, and positive y as a left
		// turn.
		if (angle.y < 0)
		{
			rotateRightCount++;
		}
		else if (angle.y > 0)
		{
			rotateLeftCount++;
		}
	}

	private void setCubeIndexByRotate(Vector3 angle)
	{
		cubeIndex = new int[4];

		indexRef = 0;
		// Angle.y grows by plus or minus 90 per turn; it is folded into 0..359, so -90 maps to 270
		// and row 3, and 450 to 90 and row 1.
		int n = (int)angle.y % 360;
		if (n < 0) n = 360 + n;

		// An angle that is not a multiple of 90 leaves indexRef at 0.
		if (n == 0 || n == 360)
		{
			indexRef = 0;
		}
		else if (n == 90)
		{
			indexRef = 1;
		}
		else if (n == 180)
		{
			indexRef = 2;
		}
		else if (n == 270)
		{
			indexRef = 3;
		}
		for (int i = 0; i < cubeIndex.Length; i++)
		{
			cubeIndex[i] = cubeIndexRef[indexRef, i];
		}
	}
//爆炸的Prefab
    public MoreMountains.Tools.SimpleObjectPooler ExplodePooler;
	public MoreMountains.Tools.SimpleObjectPooler ComboBonusEffectPooler;


	//播放爆炸动画
	private IEnumerator createRemoveEffect(Vector3 pos, bool bonus, int cubeColor = 0)
	{
		GameObject effect = bonus ?  ComboBonusEffectPooler.GetPooledGameObject() :  ExplodePooler.GetPooledGameObject();
		effect.SetActive(true);
		effect.transform.position = pos;
		
		yield return true;
	}

	private void createPower(Cube cube)
	{
		StartCoroutine(this.createPowerEffect(cube));
	}

	/// <summary>
	/// The power prefab is chosen by the cube's colour, so powerPreNames needs one entry per colour
	/// index.
	/// </summary>
	private IEnumerator createPowerEffect(Cube cube)
	{
		GameObject pre = GameManager.Instance.getPrefab(powerPreNames[cube.cubeColor]);
		GameObject effect = GameObject.Instantiate<GameObject>(pre);
		cube.setPower(effect);
		yield return true;
	}

	private int removeIndexOf(List<int> list, int value)
	{
		for (int i = 0; i<list.Count; i++)
		{
			if (list[i] == value)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// For each empty cell, from the bottom row up, findFall pulls a cube above it down.
	/// </summary>
	private void checkFall()
	{
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				if (grids[i, j].cube == null)
				{
					findFall(i, j);
				}
			}
		}
	}
	//递归计算出每个方块下落的位置
	public void findFall(int x, int y)
	{
		int next = y + 1;
		if (next < ySize)
		{
			if (grids[x, next].cube != null)
			{
				grids[x, next].cube.setGrid(grids[x, y], 0.1f);
				grids[x, next].cube = null;
				isCheckRemove = true;
				return;
			}
			findFall(x, next);
		}
	}

	public int getGridX(int index)
	{
		return index % 2;
	}
	public int getGridY(int index)
	{
		return index / 2;
	}

	/// <summary>
	/// Inverse of getGridX and getGridY: (1, 1) gives 1 + 1 × 2 = 3.
	/// </summary>
	public int getGridIndex(int x, int y)
	{
		return x + y * 2;
	}

	/// <summary>
	/// Cells are tracked as "x_y" strings; gridXYBySet parses them back, so (1, 3) becomes "1_3",
	/// then [1, 3].
	/// </summary>
	private string getKey(int x, int y)
	{
		return x + "_" + y;
	}

	/// <summary>
	/// Flood fill over same-coloured neighbours in four directions. Visited keys collect in set,
	/// which prevents loops, and the return value counts each visited cell once, the start cell
	/// included. In world space y - 1 is the cell below.
	/// </summary>
	public int checkColor(int x,int y,HashSet<string> set)
	{
		set.Add(getKey(x,y));

		// 往左
		int count1 = 0;
		if(x > 0 &&  !set.Contains(getKey(x-1,y) ) && 
        	grids[x-1,y].cube && grids[x,y].cube 
        	&&  grids[x-1,y].cube.cubeColor ==  grids[x,y].cube.cubeColor)
		{
			set.Add(getKey(x-1,y));
			count1 = checkColor(x-1,y,set);
		}

		// 往右
		int count2 = 0;
		if(x < xSize - 1 && ! set.Contains(getKey(x+1,y)) &&  
			grids[x+1,y].cube && grids[x,y].cube 
			&& grids[x+1,y].cube.cubeColor == grids[x,y].cube.cubeColor)
		{
			set.Add(getKey(x+1,y));
			count2 = checkColor(x+1,y,set);
		}

		// 往上
		int count3 = 0;
		if(y > 0 && ! set.Contains(getKey(x,y-1))  &&  
			grids[x,y-1].cube  &&  grids[x,y].cube  
			&& grids[x,y-1].cube.cubeColor ==  grids[x,y].cube.cubeColor)
		{
			set.Add(getKey(x,y-1));
			count3 = checkColor(x,y-1,set);
		}

		// 往下
		int count4 = 0;
		if (y < ySize - 1 && !set.Contains(getKey(x, y + 1)) &&
			grids[x, y + 1].cube && grids[x, y].cube
			&& grids[x, y + 1].cube.cubeColor == grids[x,y].cube.cubeColor)
		{
			set.Add(getKey(x, y + 1));
			count4 = checkColor(x, y + 1, set);
		}
		return count1 + count2 + count3 + count4 + 1;
	}

	public int[] gridXYBySet(string key)
	{
		int[] xy = new int[2];
		string[] list = key.Split('_');
		xy[0] = int.Parse(list[0]);
		xy[1] = int.Parse(list[1]);
		return xy;
	}

	/// <summary>
	/// Pushes the active task's count and target to the level UI; with no active task, it does
	/// nothing.
	/// </summary>
	private void setTaskProgress()
	{
		Player player = GameManager.Instance.player;
		if (player.task == null)
		{
			return;
		}
		if (player.task.isComplete(player.taskCurrentCount))
		{
			
		}
		UIManager.Instance.levelUI.setTaskProgress(player.taskCurrentCount, player.task.targetCount);
	}

	// 关卡中的任务类型
	// 1.旋转方块，2.只向左转一次，3.只向右转一次，4.不消除红色，5.不消除绿色，6.不消除蓝色。没有消除方块,操作次数，得分，连击

	//只操作了1个方块：进度+1
	private void processTaskRotateCube()
	{
		int type = TargetType.rotateCube;
		GameManager.Instance.processTask(type, 1);
		setTaskProgress();
	}

	// 关卡中只操作一次向左旋转：进度+1
	private void processTaskRotateLeftOnly()
	{
		// Run once at game over: credit is given when no right turn happened during the round.
		if (rotateRightCount <= 0)
		{
			int type = TargetType.rotateLeftOnly;
			GameManager.Instance.processTask(type, 1);
		}
	}

	//关卡中只操作向右旋转，进度+1
	private void processTaskRotateRightOnly()
	{
		if (rotateLeftCount <= 0)
		{
			int type = TargetType.rotateRightOnly;
			GameManager.Instance.processTask(type, 1);
		}
	}

	private void processTaskNoRedRemove()
	{
		if (redRemoveCount <= 0)
		{
			int type = TargetType.noRedRemove;
			GameManager.Instance.processTask(type, 1);
		}
	}

	private void processTaskNoYellowRemove()
	{
		if (yellowRemoveCount <= 0)
		{
			int type = TargetType.noYellowRemove;
			GameManager.Instance.processTask(type, 1);
		}
	}

	private void processTaskNoGreenRemove()
	{
		if (greenRemoveCount <= 0)
		{
			int type = TargetType.noGreenRemove;
			GameManager.Instance.processTask(type, 1);
		}
	}

	private void processTaskNoBlueRemove()
	{
		if (blueRemoveCount <= 0)
		{
			int type = TargetType.noBlueRemove;
			GameManager.Instance.processTask(type, 1);
		}
	}

	//关卡中没有消除色块，进度+1
	private void processTaskNoCubeRemove()
	{
		// Besides the task, a round with no removals also counts toward the no-eliminate
		// statistic.
		if (cubeRemoveCount <= 0)
		{
			int type = TargetType.noCubeRemove;
			GameManager.Instance.processTask(type, 1);
			BJ.PersistentSingleton<GameManager>.Instance.player.statistics.AddNoEliminateCount();
		}
	}

	//掉落方块
	private void processTaskFallCube()
	{
		int type = TargetType.fallCube;
		GameManager.Instance.processTask(type, 1);
		setTaskProgress();
	}

	//消除方块
	private void processTaskRemoveCube()
	{
		int type = TargetType.removeCube;
		GameManager.Instance.processTask(type, 1);
		setTaskProgress();
	}

	private void processTaskStartGameTimes()
	{
		int type = TargetType.totalGamesTimes;
		GameManager.Instance.processTask(type, 1);
	}

	//时间
	private void processTaskLastingTime(int sec)
	{
		int type = TargetType.lastingTime;
		GameManager.Instance.processTask(type, sec);
		setTaskProgress();
	}

	//赚到金币
	private void processTaskCollectCoin()
	{
		int type = TargetType.collectCoin;
		GameManager.Instance.processTask(type,1);
		setTaskProgress();
	}

	private void processTaskRemove6OneTime()
	{
		int type = TargetType.remove6OneTime;
		GameManager.Instance.processTask(type,1);
		setTaskProgress();
	}

	//最大连击，进度
	private void processTaskMaxCombo(int combo)
	{
		int type = TargetType.combo;
		GameManager.Instance.processTask(type,combo);
	}

	private void processTaskUseRelive()
	{
		int type = TargetType.useRelive;
		GameManager.Instance.processTask(type,1);
	}

	public void processTaskShare()
	{
		int type = TargetType.share;
		GameManager.Instance.processTask(type,1);
	}

	//分数，进度
	private void processTaskScored(int scoreADD)
	{
		int type = TargetType.scored;
		GameManager.Instance.processTask(type, scoreADD);
		setTaskProgress();
	}

	//所有方块消除时
	private void processTaskCleanAll()
	{
		int type = TargetType.clearAll;
		GameManager.Instance.processTask(type, 1);
		setTaskProgress();
	}

	private void processTaskRemove8OneTime()
	{
		int type = TargetType.remove8OneTime;
		GameManager.Instance.processTask(type, 1);
		setTaskProgress();
	}


	//关卡消除具体的颜色方块：进度+1
	private void processTaskByRemoveCube(int cubeColor)
	{
		// Colour indices 0..3 map to red, yellow, green and blue; any other value passes type 0.
		int type = 0;
		if (cubeColor == 0)
		{
			type = TargetType.removeRed;
		}
		else if(cubeColor == 1)
		{
			type = TargetType.removeYellow;
		}
		else if(cubeColor == 2)
		{
			type = TargetType.removeGreen;
		}
		else if(cubeColor == 3)
		{
			type = TargetType.removeBlue;
		}
		GameManager.Instance.processTask(type, 1);
		setTaskProgress();
	}

	private void addRemoveCount(int cubeColor)
	{
		if (cubeColor == 0)
		{
			redRemoveCount++;
		}
		else if (cubeColor == 1)
		{
			yellowRemoveCount++;
		}
		else if (cubeColor == 2)
		{
			greenRemoveCount++;
		}
		else if (cubeColor == 3)
		{
			blueRemoveCount++;
		}
		cubeRemoveCount++;
	}

	//随机激活中的道具
	private void RandomRewardGold()
	{
		// Range(0, 10000) yields 0..9999, so a chance of 50 succeeds for rolls 0..49, that is 50
		// in 10000.
		int roll = UnityEngine.Random.Range(0, 10000);
		if (roll < CurrentGoldRewardRandom)
		{
			randomCreatePower();
			CurrentGoldRewardRandom -= GoldRewardRandomReduce;
		}
	}

	//检测是否有大于2个相同颜色的方块
	private bool checkRemove()
	{
		HashSet<string> set = new HashSet<string>();
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				Grid grid = grids[i, j];
				string key = getKey(i, j);
				//可以遍历此位置
				if (grid && grid.cube && !set.Contains(key))
				{
					HashSet<string> group = new HashSet<string>();
					checkColor(i, j, group);
					// Only groups of three or more are kept. A smaller group is re-flooded from
					// each of its cells, because its keys are never added to set.
					if (group.Count > 2)
					{
						foreach (string s in group)
						{
							set.Add(s);
						}
					}
				}
			}
		}
		Vector3 audioPos = Vector3.zero;
		int addScore = 0;
		int powerID = -1;
		foreach (string key in set)
		{
			int[] xy = this.gridXYBySet(key);
			int x = xy[0];
			int y = xy[1];
			audioPos.x = x;
			audioPos.y = y;
			if (grids[x, y].cube)
			{
				// Only the first power found among the removed cubes is kept; a later one is
				// ignored.
				if (powerID <= -1)
				{
					powerID = grids[x, y].cube.getPowerID();
				}
				int cubeColor = grids[x, y].cube.cubeColor;
				addRemoveCount(cubeColor);
				processTaskByRemoveCube(cubeColor); //按消除的颜色来取相应的任务
				processTaskRemoveCube();

				StartCoroutine(createRemoveEffect(this.grids[x, y].transform.position, this.isComboBonusState(), this.grids[x, y].cube.cubeColor));

				UnityEngine.Object.Destroy(this.grids[x, y].cube.gameObject);
				this.grids[x, y].cube = null;
			}
			// One point per removed cell.
			addScore++;
		}
		if (addScore > 0)
		{
			// Every pass that removes something raises the combo, whether it came from a drop or
			// from a cascade after falling.
			combo++;
			if (combo >= 2)
			{
				UIManager.Instance.levelUI.setCombo(combo);
				// From the third pass on, a bonus of combo - 2 is added: at combo 4 with three
				// cubes removed, addScore = 3 + 2 = 5.
				int comboBonus = combo - 2;
				addScore += comboBonus;
				if (comboBonus > 0)
				{
					comboScoreRecord += comboBonus;
					UIManager.Instance.levelUI.setPrize(comboBonus);

				}
			}
			if (combo >= 1)
			{
				UIManager.Instance.levelUI.setClearCounter(combo);
			}
			if (isCleanAll())
			{
				// Clearing the whole board pays the larger of the fixed minimum and the current
				// combo's bonus total; with minCleanAllSocre 4 and a record of 3, the bonus is 4.
				int cleanAllBonus = Mathf.Max(minCleanAllSocre, comboScoreRecord);
				addScore += cleanAllBonus;
				UIManager.Instance.levelUI.setCleanAll(cleanAllBonus);
				processTaskCleanAll(); //本次所有的方块全部消除

                cleanUpCount++;
			}
			score += addScore;

			RandomRewardGold(); //激活道具

			UIManager.Instance.levelUI.setScore(score);
			if(powerID >= 0) {
				usePower(powerID);
			}
			isCheckRemove = true;
			processTaskScored(addScore);//分数
			// A removal after a drop clears the flag, so the combo survives into the next drop.
			if (checkCombo)
			{
				checkCombo = false;
			}

			if(combo == BonusMinClearCount) {
				UIManager.Instance.expressionUI.PlayLaugh();
			}

			if(isComboBonusState()) {
				AddBonusGold();
			}
		}
		else
		{
			isCheckRemove = false;
			// The combo breaks only when a drop's own check removes nothing. An empty pass after a
			// cascade keeps it, and maxCombo is updated only here.
			if (checkCombo)
			{
				if(combo >= BonusMinClearCount) {
					UIManager.Instance.expressionUI.PlayCry();
				}
				if (combo > maxCombo)
				{
					maxCombo = combo;
				}
				combo = 0;
				comboScoreRecord = 0;
				UIManager.Instance.levelUI.setClearCounter(0);
			}
		}
		// A pass of eight or more cells credits both the 8 and the 6 tasks.
		if (set.Count >= 8)
		{
			processTaskRemove8OneTime();

			remove8Count++;

		}

		if (set.Count >= 6)
		{
			processTaskRemove6OneTime();

			remove6Count++;

		}

		// audioPos holds the coordinates of the last key processed. It stays zero when nothing was
		// removed, and then no sound plays.
		if (!audioPos.Equals(Vector3.zero))
		{
			SoundManager.Instance.PlaySound(removeAudio[currentAudio], audioPos, 1f);
			currentAudio = (currentAudio + 1) % removeAudio.Length;
		}
		return set.Count > 0;
	}

	//是否可以计算币的奖励
	public bool isComboBonusState()
	{
		// True from combo 10 on. At that point, removals use the combo effect pool, each pass adds
		// bonus gold and the music speeds up.
		return combo >= BonusMinClearCount;
	}

	///combo大于10及以上有额外的奖励
	private void AddBonusGold() {
		gold += comboMaxBonusCoin;
		GameManager.Instance.addGold(comboMaxBonusCoin, false); //加钱
		UIManager.Instance.assetUI.setGoldAdd(comboMaxBonusCoin);
		SoundManager.Instance.playGoldSound();
		processTaskCollectCoin();
	}

	private void randomCreatePower()
	{
		// Every placed cube is equally likely to get the power; on an empty board, nothing
		// happens.
		List<Grid> list = new List<Grid>();
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				if (this.grids[i, j].cube)
				{
					list.Add(this.grids[i, j]);
				}
			}
		}
		if (list.Count > 0)
		{
			int random = UnityEngine.Random.Range(0, list.Count);
			createPower(list[random].cube);
		}
	}
	//道具随机将棋盘上另外一种颜色ー致
	private void randomColorPower()
	{
		// Picks a colour and collects its cubes, then recolours them all to a second random
		// colour, which may be the same colour.
		int color = UnityEngine.Random.Range(0, CubeColor.Colors.Length);
		List<Grid> list = new List<Grid>();
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				if (this.grids[i, j].cube && this.grids[i, j].cube.cubeColor == color)
				{
					list.Add(this.grids[i, j]);
				}
			}
		}
		if (list.Count > 0)
		{
			color = UnityEngine.Random.Range(0, CubeColor.Colors.Length);
			for (int k = 0; k < list.Count; k++)
			{
				list[k].cube.setColor(color);
				StartCoroutine(createRemoveEffect(list[k].transform.position, false, color));
			}
		}
	}

	/// <summary>
	/// Powers apply only while gaming. Both colour kill powers run the same recolour.
	/// </summary>
	private void usePower(int id) {
		if (gameState != GameState.GAMING)
		{
			return;
		}
		if (id == PowerID.ADD_GOLD)
		{
			gold += GoldReward;
			GameManager.Instance.addGold(GoldReward, false); //加钱
			UIManager.Instance.assetUI.setGoldAdd(GoldReward);
            SoundManager.Instance.playGoldSound();
			processTaskCollectCoin();
		}
		else if (id == PowerID.GREEN_KILL)
		{
			randomColorPower();
		}
		else if (id == PowerID.RED_KILL)
		{
			randomColorPower();
		}
		else if (id == PowerID.TIME_STOP)
		{
			stopCountdown();
		}
	}

	public void stopCountdown()
	{
		// Halts the countdown for the current cluster only; createBigCube restarts it.
		isCountDown = false;
	}

	/// <summary>
	/// Removes every placed cube of one colour with the bonus effect, adding one point each. It
	/// does not touch the combo, the colour counters or any task.
	/// </summary>
	public void removeByColor(int cubeColor)
	{
		Vector3 audioPos = Vector3.zero;
		int remove = 0;
		HashSet<string> removeSet = new HashSet<string>();
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				Grid grid = grids[i, j];
				if (grid.cube && grid.cube.cubeColor == cubeColor)
				{
					string key = getKey(i,j);
					removeSet.Add(key);
				}
			}
		}
		foreach (string key in removeSet)
		{
			int[] xy = this.gridXYBySet(key);
			int x = xy[0];
			int y = xy[1];
			audioPos.x = x;
			audioPos.y = y;
			if (grids[x, y].cube)
			{
				StartCoroutine(createRemoveEffect(grids[x, y].transform.position, true, grids[x, y].cube.cubeColor));
				UnityEngine.Object.Destroy(grids[x, y].cube.gameObject);
				grids[x, y].cube = null;
			}
			remove++;
		}

		if (remove > 0)
		{
			score += remove;
			UIManager.Instance.levelUI.setScore(score);
		}

		if (!audioPos.Equals(Vector3.zero))
		{
			SoundManager.Instance.PlaySound(removeAudio[currentAudio], audioPos, 1f);
			currentAudio = (currentAudio + 1) % removeAudio.Length;
		}
	}

	public bool isCleanAll()
	{
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				if (grids[i, j].cube && grids[i, j].cube != null)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// True when every placed cube reports standing; an empty board also counts as standing.
	/// </summary>
	public bool isCubeAllStand()
	{
		int count = 0;
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				if (grids[i, j].cube && grids[i, j].cube.isStand())
				{
					count++;
				}
			}
		}
		return count >= getCount();
	}

	private int getCount()
	{
		int count = 0;
		for (int i = 0; i < xSize; i++)
		{
			for (int j = 0; j < ySize; j++)
			{
				if (grids[i, j].cube)
				{
					count++;
				}
			}
		}
		return count;
	}
	//检测key down事件
	public void OnKeyDown(KeyCode code)
	{
		if (gameState != GameState.GAMING)
		{
			return;
		}
		// No cluster exists between a drop and the next spawn, so keys do nothing then.
		if (!bigObj)
		{
			return;
		}
		//左键
		if (code == KeyCode.LeftArrow)
		{
			rotateBigObj(new Vector3(0, 90, 0));
		}
		//右键
		if (code == KeyCode.RightArrow)
		{
			rotateBigObj(new Vector3(0, -90, 0));
		}
		//下键
		if (code == KeyCode.DownArrow)
		{
			if (!bigObj)
			{
				return;
			}
			fallBigCube();
		}
	}


	public void OnFingerUp(Lean.Touch.LeanFinger finger)
	{
		isDrag = false;
	}

	// 检测屏幕触摸事件，当屏幕滑动时执行
	public void OnFingerDrag(Lean.Touch.LeanFinger finger)
	{
		if (gameState != GameState.GAMING)
		{
			return;
		}

		if (this.bigObj == null)
		{
			return;
		}

		if(isDrag) {
			return;
		}

		// 虽然可以drag滑动操作方块，但主操作还是要滑动
		if(BJ.PersistentSingleton<GameManager>.Instance.setting.dpad == 0) {
			return;
		}

		// Ignores small moves: the squared delta must reach 200, about 14 pixels in one frame.
		if (finger.DeltaScreenPosition.sqrMagnitude < 200)
        {
            return;
        }

		Vector3 dir = finger.DeltaScreenPosition.normalized;
		// verticalDOT equals dir.y. Left or right is chosen unless the drag points more than 30°
		// below horizontal, and a drop needs dir.y <= -0.8. A drag between those, such as (0.8,
		// -0.6), does nothing but still sets isDrag.
		float verticalDOT = Vector2.Dot(dir,Vector2.up);

		if (dir.x < 0 && verticalDOT >= -0.5f)
		{
			this.rotateBigObj(new Vector3(0.0f, 90.0f, 0.0f));
		}
		else if(dir.x > 0 && verticalDOT >= -0.5f)
		{
			this.rotateBigObj(new Vector3(0.0f, -90.0f, 0.0f));
		}
		else if(verticalDOT <= -0.8f)
		{
			this.fallBigCube();
		}
		
		//只能滑动一次
		isDrag = true;
	}

	public void OnFingerSwipe(Lean.Touch.LeanFinger finger)
	{
		if (gameState != GameState.GAMING)
		{
			return;
		}
		if (!this.bigObj)
		{
			return;
		}

		Vector2 swipe = finger.SwipeDelta;

		// Each axis test needs that component to dominate the other, so one swipe yields at most
		// one action, except for exact diagonals, which yield none.
		if (swipe.y < -Mathf.Abs(swipe.x) && this.bigObj)
		{
			this.fallBigCube();
		}

		if (swipe.x < -Mathf.Abs(swipe.y))
		{
			this.rotateBigObj(new Vector3(0, 90, 0));
		}

		if (swipe.x > Mathf.Abs(swipe.y))
		{
			this.rotateBigObj(new Vector3(0, -90, 0));
		}
		isDrag = false;
	}

	private void GameState_Over()
	{

	}

	private void GameState_Pause()
	{

	}

	private void GameState_UnStart()
	{

	}

	/// <summary>
	/// Per-frame play loop: turn animation, countdown, drop cooldown, then the removal and fall
	/// pass, time tasks and music pitch.
	/// </summary>
	private void GameState_Gaming()
	{
		if (this.bigObj)
		{
			if (this.isRotate)
			{
				this.currentRotateTime += Time.deltaTime;
				Vector3 euler = this.bigObj.transform.rotation.eulerAngles;
				if (this.currentRotateTime >= this.rotateTime)
				{
					this.currentRotateTime = this.rotateTime;
					this.isRotate = false;
					this.isDrag = false;
				}
				// Linear interpolation between start and target, for example 0 to 90 over
				// rotateTime 1 s, gives 22.5° after 0.25 s.
				euler = this.startRotate + (this.targetRotate - this.startRotate) * this.currentRotateTime / this.rotateTime;
				this.bigObj.transform.rotation = Quaternion.Euler(euler);
			}
			if (this.isCountDown)
			{
				this.countdown = this.countdown - Time.deltaTime;
				if (this.countdown <= 0)
				{
					this.countdown = 0;
					// A timed drop restarts the removal sound cycle. If fallBigCube refuses
					// because of the cooldown or moving cubes, the countdown stays at 0 and
					// retries every frame.
					currentAudio = 0;
					this.fallBigCube();
				}
				if (UIManager.Instance.levelUI)
				{
					UIManager.Instance.levelUI.setTime(this.countdown);

					if(this.countdown <= 1.5) {
						UIManager.Instance.levelUI.ShakeClock();
					}
					
				}
			}

			if(this.currentFallBigCD > 0) {
				this.currentFallBigCD -= Time.deltaTime;
				if(this.currentFallBigCD <= 0) {
					this.currentFallBigCD = 0;
				}
			}
		}

		// Removal runs only once all cubes stand. Game over is judged after removal, so a pass
		// that frees a column can save the round, and falling is scheduled after that.
		if (this.isCheckRemove && this.isCubeAllStand())
		{
			checkRemove();
			Grid[,] freeGrids = this.getFreeGrids();
			if (this.isGameOver(freeGrids))
			{
				this.overGame();
				return;
			}
			this.checkFall();
		}
		this.gameTime += Time.deltaTime;
		int sec = (int)this.gameTime;
		// Task time advances by one whenever the whole-second value changes, even if a single
		// frame spans more than a second.
		if (this.gameTimeSec != sec)
		{
			this.processTaskLastingTime(1);
			this.gameTimeSec = sec;
		}
		if(isComboBonusState()) {
			if (SoundManager.Instance.backgroundMusic != null) {
				SoundManager.Instance.backgroundMusic.pitch = 1.2f;
			}
		}
		else if (SoundManager.Instance.backgroundMusic != null) {
			SoundManager.Instance.backgroundMusic.pitch = 1.0f;
		}
	}


	/// <summary>
	/// Tears down a board: it does nothing when no grid exists. Placed cubes are found by their
	/// tag, while cluster cubes go with bigObj as its children.
	/// </summary>
	public void clearLevel()
	{
		if (this.grids == null)
		{
			return;
		}
	
		gameState = GameState.UNSTART;

		GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
		for (int i = 0; i < cubes.Length; i++)
		{
			GameObject.Destroy(cubes[i]);
		}
		for (int j = 0; j < this.xSize; j++)
		{
			for (int k = 0; k < this.ySize; k++)
			{
				UnityEngine.Object.Destroy(this.grids[j, k].gameObject);
			}
		}
		if (this.bigObj)
		{
			UnityEngine.Object.Destroy(this.bigObj);
			this.bigObj = null;
		}
		this.grids = null;

		this.ExplodePooler.Clean();
		this.ComboBonusEffectPooler.Clean();
	}

	/// <summary>
	/// Dispatches each frame by gameState; only the gaming handler does any work.
	/// </summary>
	private void Update()
	{
		if (gameState == GameState.UNSTART)
		{
			this.GameState_UnStart();
		}
		else if (gameState == GameState.GAMING)
		{
			this.GameState_Gaming();
		}
		else if (gameState == GameState.PAUSE)
		{
			this.GameState_Pause();
		}
		else if (gameState == GameState.OVER)
		{
			this.GameState_Over();
		}
	}
}
}
