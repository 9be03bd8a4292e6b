using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Lean.Touch;
using MagicCube;

// Does Unity's part: loads the scene, runs its frames and hands it the player's input. The tests
// build the same scene through this code.
public static class Scene
{
	public const float frame = 1f / 30;
	static FieldInfo[] screens = typeof(UIManager).GetFields().Where(f => typeof(BaseUI).IsAssignableFrom(f.FieldType)).ToArray();
	static string[] tables = { "task", "cubeItem", "level", "achievement", "dailyTasks", "luckPrize", "dailyTasksCfg" };

	// The scene's objects with their inspector values; then GameManager, whose Start is the
	// game's start.
	public static void Start(string dataPath, int? seed)
	{
		Engine.Reset();
		Application.persistentDataPath = dataPath;
		if (seed.HasValue)
		{
			UnityEngine.Random.InitState(seed.Value);
		}
		var grid = new GameObject("grid");
		grid.AddComponent<MagicCube.Grid>();
		Engine.AddPrefab("grid", grid);
		foreach (string table in tables)
		{
			typeof(ConfigManager).GetField(table + "Data").SetValue(ConfigManager.Instance, Resources.Load<TextAsset>("Config/" + table));
		}
		LanguageManager.Instance.languageData = Resources.Load<TextAsset>("Language/language");
		LevelManager level = LevelManager.Instance;
		level.xSize = 2;
		level.ySize = 8;
		level.powerPreNames = new[] { "power/redKill", "power/addGold", "power/greenKill", "power/timeStop" };
		UIManager ui = UIManager.Instance;
		ui.dailyTaskUI.Y_Min = -200;
		ui.dailyTaskUI.Y_Max = 0;
		var glow = new GameObject("glow");
		glow.transform.parent = ui.gachaUI.transform;
		glow.AddComponent<GachaEffectRotation>().speed = new Vector3(0, 0, 30);
		// The screens run their Start, as screens active at load do, and are then hidden.
		Engine.Step(0);
		foreach (FieldInfo field in screens)
		{
			((BaseUI)field.GetValue(ui)).close();
		}
		var game = GameManager.Instance;
		Engine.Step(frame);
	}

	public static void Frames(float seconds)
	{
		for (float t = frame / 2; t < seconds; t += frame)
		{
			Engine.Step(frame);
		}
	}

	// One command of the player, then a second of frames.
	public static void Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int turn = w.Length > 1 ? Array.IndexOf(new[] { "left", "right", "down" }, w[1]) : -1;
		Vector2 way = turn == 0 ? new Vector2(-1, 0) : turn == 1 ? new Vector2(1, 0) : new Vector2(0, -1);
		float? first = number(w, 1), second = number(w, 2);
		switch (w[0])
		{
			case "tap":
				object screen = w.Length > 2 ? screens.FirstOrDefault(f => f.Name == w[1])?.GetValue(UIManager.Instance) : null;
				var button = screen?.GetType().GetField(w[2], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(screen) as Button;
				if (button is null)
				{
					goto default;
				}
				if (button.gameObject.activeInHierarchy)
				{
					button.onClick.Invoke();
				}
				else
				{
					Console.WriteLine("(" + w[2] + " is not on screen)");
				}
				break;
			case "key" when turn >= 0:
				Input.keysDown.Add(way.x < 0 ? KeyCode.LeftArrow : way.x > 0 ? KeyCode.RightArrow : KeyCode.DownArrow);
				break;
			case "swipe" when turn >= 0:
				LeanTouch.OnFingerSwipe(new LeanFinger { SwipeDelta = new Vector2(way.x * 200, way.y * 200) });
				break;
			case "drag" when first.HasValue && second.HasValue:
				LeanTouch.OnFingerSet(new LeanFinger { DeltaScreenPosition = new Vector2(first.Value, second.Value) });
				break;
			case "up":
				LeanTouch.OnFingerUp(new LeanFinger());
				break;
			case "wait" when first.HasValue:
				Frames(first.Value);
				return;
			default:
				Console.WriteLine("(unknown command: " + line + ")");
				return;
		}
		Frames(1);
	}

	// The number at w[i], or null when it is missing or not a number.
	static float? number(string[] w, int i)
	{
		return w.Length > i && float.TryParse(w[i], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out float n) ? n : null;
	}

	public static MagicCube.Grid grid(int x, int y)
	{
		GameObject cell = Engine.scene.Find(g => g.name == "gird " + x + "_" + y);
		return cell ? cell.GetComponent<MagicCube.Grid>() : null;
	}

	public static GameObject block()
	{
		return Engine.scene.Find(g => g.name == "bigObj");
	}

	// The block's pieces that face the player, top row first, each row left to right.
	public static Cube[] front()
	{
		Transform t = block().transform;
		return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).Where(c => c.position.z < t.position.z)
			.OrderByDescending(c => Math.Round(c.position.y)).ThenBy(c => Math.Round(c.position.x)).Select(c => c.GetComponent<Cube>()).ToArray();
	}

	static char letter(Cube cube)
	{
		return cube ? "RYGB"[cube.cubeColor] : '.';
	}

	// What a player sees: the open screens with their labels and buttons, and the board with the
	// block's front face during a round.
	public static string Show()
	{
		var sb = new StringBuilder();
		foreach (FieldInfo field in screens)
		{
			var screen = (BaseUI)field.GetValue(UIManager.Instance);
			if (screen.gameObject.activeSelf)
			{
				sb.Append("[" + field.Name + "]");
				describe(screen.transform, sb);
				sb.AppendLine();
			}
		}
		if (!grid(0, 0))
		{
			return sb.ToString();
		}
		Cube[] face = block() ? front() : new Cube[0];
		for (int y = LevelManager.Instance.ySize - 1; y >= 0; y--)
		{
			sb.Append("  |" + letter(grid(0, y).cube) + letter(grid(1, y).cube) + "|");
			int row = LevelManager.Instance.ySize - 1 - y;
			if (row < 2 && face.Length == 4)
			{
				sb.Append(row == 0 ? "   block " : "         ").Append(letter(face[row * 2])).Append(letter(face[row * 2 + 1]));
			}
			sb.AppendLine();
		}
		return sb.ToString();
	}

	static void describe(Transform t, StringBuilder sb)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			GameObject g = t.GetChild(i).gameObject;
			Text label = g.GetComponent<Text>();
			if (!g.activeSelf)
			{
				continue;
			}
			if (g.GetComponent<Button>())
			{
				sb.Append(" (" + (g.name + " " + g.GetComponentInChildren<Text>().text).Trim() + ")");
			}
			else if (label && label.text != "")
			{
				sb.Append(" " + g.name + "=" + label.text);
			}
			else
			{
				describe(g.transform, sb);
			}
		}
	}
}
