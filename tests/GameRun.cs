using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a fresh PlayerPrefs file and a fixed seed.
/// </summary>
public static class GameRun
{
	public static void Launch(int seed, bool firstLaunch)
	{
		PlayerPrefs.filePath = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		PlayerPrefs.Reload();
		if (firstLaunch)
		{
			PlayerPrefs.DeleteAll();
		}
		Random.seed = seed;
		Launcher.Start();
	}
}
