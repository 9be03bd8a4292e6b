/*
 * Start loads the config and then the saved player and setting from JSON files in the persistent
 * data folder. When no player file exists it creates a player and saves it. It then refreshes the
 * daily task, subscribes LevelManager and CubesManager to LeanTouch's finger events, and opens the
 * home, daily task and asset screens. Update forwards arrow key presses to LevelManager. saveData
 * writes both files together, and other code calls it after changing the player. The task methods
 * keep player.task and taskCurrentCount in step with the task table.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MoreMountains.Tools;
using Lean.Touch;
using MagicCube.Data;
using MagicCube.Utils;

namespace MagicCube
{
	// Starts the game, keeps the player and the setting, and saves them.
	public class GameManager : PersistentSingleton<GameManager>
	{
		public Player player;
		public Setting setting;
		private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		private static KeyCode[] keys = { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.DownArrow };

		void Start()
		{
			// Config is loaded first because both the new player's cube and the daily task below
			// read the tables.
			ConfigManager.Instance.Load();
			player = load<Player>("player");
			// A missing setting file gives a default Setting with dpad 0. A missing player file
			// leaves player null for the branch below.
			setting = load<Setting>("setting") ?? new Setting();
			if (player == null)
			{
				// A new player owns the first cube of the table.
				player = new Player();
				// The cube table needs at least one row; an empty list throws here.
				player.ownerCubeIDs.Add(ConfigManager.Instance.cubeItems[0].id);
				player.setCubeID(player.ownerCubeIDs[0]);
				saveData();
			}
			PersistentSingleton<DailyTaskManager>.Instance.refresh();
			// Every swipe reaches both LevelManager and CubesManager, and CubesManager ignores it
			// while its browser is closed.
			LeanTouch.OnFingerSwipe += LevelManager.Instance.OnFingerSwipe;
			LeanTouch.OnFingerSet += LevelManager.Instance.OnFingerDrag;
			LeanTouch.OnFingerUp += LevelManager.Instance.OnFingerUp;
			LeanTouch.OnFingerSwipe += CubesManager.Instance.OnFingerSwipe;
			UIManager.Instance.gameUI.open();
			UIManager.Instance.dailyTaskUI.open();
			UIManager.Instance.assetUI.open();
		}

		void Update()
		{
			// Keys are checked in the order left, right, down, so several pressed in one frame all
			// reach LevelManager.
			foreach (KeyCode key in keys)
			{
				if (Input.GetKeyDown(key))
				{
					LevelManager.Instance.OnKeyDown(key);
				}
			}
		}

		private static string path(string name)
		{
			return Path.Combine(Application.persistentDataPath, name + ".json");
		}

		private static T load<T>(string name)
		{
			// default(T) is null for these classes, which is how Start tells a first run.
			return File.Exists(path(name)) ? JsonUtility.FromJson<T>(File.ReadAllText(path(name))) : default(T);
		}

		public void saveData()
		{
			// The folder is created first so that a save path that does not exist yet still works.
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(path("player"), JsonUtility.ToJson(player));
			File.WriteAllText(path("setting"), JsonUtility.ToJson(setting));
		}

		public void addGold(int count, bool save)
		{
			player.gold += count;
			if (save)
			{
				saveData();
			}
		}

		public void setDailyValue(int value, bool save)
		{
			player.dailyValue = value;
			if (save)
			{
				saveData();
			}
		}

		public GameObject getPrefab(string name)
		{
			GameObject prefab;
			// Each name's load result is cached, a null result included, so Resources.Load runs
			// once per name.
			if (!prefabs.TryGetValue(name, out prefab))
			{
				prefab = Resources.Load<GameObject>(name);
				prefabs[name] = prefab;
			}
			return prefab;
		}

		// Advances the level task when its type matches and it is not complete; a combo task
		// keeps the best combo.
		public void processTask(int type, int value)
		{
			Task task = player.task;
			if (task == null || task.type != type || task.isComplete(player.taskCurrentCount))
			{
				return;
			}
			// A combo task keeps the best combo: with current 3, value 5 gives 5 and value 2 keeps
			// 3. Other types add, so 3 + 2 gives 5.
			player.taskCurrentCount = type == TargetType.combo ? Mathf.Max(player.taskCurrentCount, value) : player.taskCurrentCount + value;
		}

		// Keeps an unfinished task; else takes the next one of the table.
		public void getNewTask()
		{
			if (player.task != null && !player.task.isComplete(player.taskCurrentCount))
			{
				return;
			}
			List<Task> tasks = ConfigManager.Instance.tasks;
			// The next task is the row after the current id, wrapping: with 4 tasks and the
			// current one at index 3, next is 4 % 4 = 0. An id that is no longer in the table
			// gives -1 + 1 = 0.
			int next = player.task == null ? 0 : tasks.FindIndex(t => t.id == player.task.id) + 1;
			player.task = tasks[next % tasks.Count];
			player.taskCurrentCount = 0;
		}

		public void LoadReliveVideo()
		{
			PersistentSingleton<AdmobManager>.Instance.LoadRewardedVideo();
		}
	}
}
