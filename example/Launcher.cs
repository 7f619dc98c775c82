using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the engine's part for the game: loads its scenes, runs 1/60 s frames and turns commands into
/// taps, and reports what is on screen.
/// </summary>
public static class Launcher
{
	public const float FRAME_SECONDS = 1f / 60f;
	private const string USAGE = "Commands: tap NAME, wait SECONDS, background, foreground, quit\n";

	/// <summary>
	/// The player runs no frames for an app in the background.
	/// </summary>
	private static bool s_inBackground;

	/// <summary>
	/// Loads scene 0, which loads the game's scene, and runs until the game has started.
	/// </summary>
	public static void Start()
	{
		s_inBackground = false;
		EngineHost.RegisterScene(0, GameScene.BuildLoader);
		EngineHost.RegisterScene(1, GameScene.BuildGame);
		Application.LoadLevel(0);
		EngineHost.Frame(FRAME_SECONDS);
		while (Application.loadedLevel != 1)
		{
			EngineHost.Frame(FRAME_SECONDS);
		}
		EngineHost.Frame(FRAME_SECONDS);
	}

	/// <summary>
	/// Runs one command: tap NAME, wait SECONDS, background, foreground or quit. Returns what it
	/// printed, the status line last.
	/// </summary>
	public static string Execute(string command)
	{
		string[] words = command.Trim().Split(new char[] { ' ' }, 2);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap":
				tk2dUIItem item = FindOnScreen(argument);
				if (item == null)
				{
					return argument + " is not on screen\n" + Status();
				}
				item.SimulateClick();
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(argument, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				{
					return USAGE + Status();
				}
				for (int frames = s_inBackground ? 0 : Mathf.RoundToInt(seconds / FRAME_SECONDS); frames > 0; frames--)
				{
					EngineHost.Frame(FRAME_SECONDS);
				}
				break;
			case "background":
			case "foreground":
				s_inBackground = words[0] == "background";
				EngineHost.SendApplicationPause(s_inBackground);
				break;
			case "quit":
				EngineHost.Quit();
				break;
			default:
				return USAGE + Status();
		}
		return Status();
	}

	/// <summary>
	/// Game time, mode, score, best, player lane, open dialogs, labels on screen, and each opponent on
	/// the field as lane:metres ahead of the player, nearest ahead first, then those behind.
	/// </summary>
	public static string Status()
	{
		GameController game = MonoSingleton<GameController>.Instance;
		return string.Format("time {0:F2} | mode {1} | score {2} | best {3} | lane {4} | dialogs [{5}] | labels [{6}] | opponents [{7}]",
			Time.time, game.mode, game.score, PlayerPrefs.GetInt("LocalRecord", 0), MonoSingleton<PlayerCar>.Instance.targetLaneIndex,
			string.Join(", ", Names(OnScreen<Dialog>())), string.Join(", ", Texts(OnScreen<Label>())), string.Join(", ", Opponents()));
	}

	public static List<T> OnScreen<T>() where T : Component
	{
		List<T> result = new List<T>();
		foreach (Object found in Resources.FindObjectsOfTypeAll(typeof(T)))
		{
			if (((T)found).gameObject.activeInHierarchy)
			{
				result.Add((T)found);
			}
		}
		return result;
	}

	private static tk2dUIItem FindOnScreen(string name)
	{
		foreach (tk2dUIItem item in OnScreen<tk2dUIItem>())
		{
			if (item.name == name)
			{
				return item;
			}
		}
		return null;
	}

	private static List<string> Opponents()
	{
		LevelSettings lanes = MonoSingleton<LevelSettings>.Instance;
		float playerY = MonoSingleton<PlayerCar>.Instance.cachedTransform.position.y;
		List<EnemyCar> cars = OnScreen<EnemyCar>();
		cars.Sort(delegate(EnemyCar a, EnemyCar b)
		{
			float aheadA = a.cachedTransform.position.y - playerY;
			float aheadB = b.cachedTransform.position.y - playerY;
			return aheadA >= 0f && aheadB < 0f ? -1 : aheadA < 0f && aheadB >= 0f ? 1 : Mathf.Abs(aheadA).CompareTo(Mathf.Abs(aheadB));
		});
		return cars.ConvertAll(delegate(EnemyCar car)
		{
			Vector3 position = car.cachedTransform.position;
			int nearest = 0;
			for (int lane = 1; lane < LevelSettings.LANES_COUNT; lane++)
			{
				if (Mathf.Abs(position.x - lanes.LaneOffset(lane)) < Mathf.Abs(position.x - lanes.LaneOffset(nearest)))
				{
					nearest = lane;
				}
			}
			return string.Format("{0}:{1:+0.00;-0.00}", nearest, position.y - playerY);
		});
	}

	private static List<string> Names(List<Dialog> dialogs)
	{
		return dialogs.ConvertAll(delegate(Dialog dialog) { return dialog.name; });
	}

	private static List<string> Texts(List<Label> labels)
	{
		List<string> texts = new List<string>();
		foreach (Label label in labels)
		{
			if (!string.IsNullOrEmpty(label.text))
			{
				texts.Add(label.text);
			}
		}
		return texts;
	}
}
