using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts and plays the game as the example does: its scenes, its commands, a fresh PlayerPrefs file.
/// </summary>
public static class GameRun
{
	public static GameController game
	{
		get { return MonoSingleton<GameController>.Instance; }
	}

	public static PlayerCar player
	{
		get { return MonoSingleton<PlayerCar>.Instance; }
	}

	public static void Launch(int seed, bool firstLaunch)
	{
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		PlayerPrefs.Reload();
		if (firstLaunch)
		{
			PlayerPrefs.DeleteAll();
		}
		UnityEngine.Random.seed = seed;
		Launcher.Start();
	}

	/// <summary>
	/// First launch, Germany chosen, play tapped and the pass played out.
	/// </summary>
	public static void StartMatch(int seed)
	{
		Launch(seed, true);
		Run("tap Germany", "tap close", "tap play", "wait 0.5");
	}

	/// <summary>
	/// Runs the commands; returns the last status line.
	/// </summary>
	public static string Run(params string[] commands)
	{
		string status = null;
		foreach (string command in commands)
		{
			status = Launcher.Execute(command);
		}
		return status;
	}

	/// <summary>
	/// Steers as a player would, for up to the given seconds of play: each 0.05 s toward the lane
	/// whose nearest opponent ahead, on the way there too, is farthest.
	/// </summary>
	public static void Drive(float seconds)
	{
		for (float time = 0f; time < seconds && game.mode == GameController.Mode.Normal; time += 0.05f)
		{
			int current = player.targetLaneIndex;
			int best = current;
			float bestDistance = ClearDistance(current, current);
			for (int lane = 0; lane < LevelSettings.LANES_COUNT; lane++)
			{
				if (ClearDistance(current, lane) > bestDistance + 0.3f)
				{
					best = lane;
					bestDistance = ClearDistance(current, lane);
				}
			}
			Run(best < current ? "tap left" : best > current ? "tap right" : "wait 0", "wait 0.05");
		}
	}

	private static float ClearDistance(int from, int to)
	{
		float distance = DistanceAhead(to);
		for (int lane = from; lane != to; lane += Math.Sign(to - from))
		{
			distance = Math.Min(distance, DistanceAhead(lane + Math.Sign(to - from)));
		}
		return distance;
	}

	private static float DistanceAhead(int lane)
	{
		float laneX = MonoSingleton<LevelSettings>.Instance.LaneOffset(lane);
		float halfLane = MonoSingleton<LevelSettings>.Instance.laneWidthMeters / 2f;
		Vector3 position = player.cachedTransform.position;
		float nearest = float.MaxValue;
		foreach (EnemyCar car in Launcher.OnScreen<EnemyCar>())
		{
			Vector3 carPosition = car.cachedTransform.position;
			if (Math.Abs(carPosition.x - laneX) < halfLane && carPosition.y > position.y - 0.35f)
			{
				nearest = Math.Min(nearest, carPosition.y - position.y);
			}
		}
		return nearest;
	}

	/// <summary>
	/// The player runs the given metres ahead, 5 m a frame, the opponents on the field cleared at each step.
	/// </summary>
	public static void Advance(float metres)
	{
		for (float done = 0f; done < metres; done += 5f)
		{
			PoolManager.poolCollections[PoolManager.POOL_COLLECTION_CARS].DeactivateAll(true);
			player.cachedTransform.position += new Vector3(0f, 5f, 0f);
			Run("wait 0.05");
		}
	}

	/// <summary>
	/// What the game and the stand-ins logged while the action ran.
	/// </summary>
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
