using System;
using UnityEngine;

/// <summary>
/// The start: runs the game, reading one command a line from standard input and printing a status
/// line after each. An optional argument sets Random.seed, so that a run can be repeated.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			int seed;
			if (!int.TryParse(args[0], out seed))
			{
				Console.Error.WriteLine("Usage: Example [SEED], SEED a whole number for Random.seed");
				Environment.ExitCode = 2;
				return;
			}
			UnityEngine.Random.seed = seed;
		}
		Launcher.Start();
		Console.WriteLine(Launcher.Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
			{
				continue;
			}
			Console.WriteLine(Launcher.Execute(line));
			if (line.Trim() == "quit")
			{
				return;
			}
		}
		// The end of input quits too.
		EngineHost.Quit();
	}
}
