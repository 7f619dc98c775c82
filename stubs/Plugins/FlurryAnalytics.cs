// Stand-in for the Flurry analytics plugin's FlurryAnalytics: keeps the logged events in order and prints them.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAnalytics
{
	private static FlurryAnalytics m_instance;

	/// <summary>
	/// Every event in order: its name, then its parameters, space-separated, e.g.
	/// "LevelEnd score:3 record:True".
	/// </summary>
	public List<string> events = new List<string>();

	public static FlurryAnalytics Instance()
	{
		if (m_instance == null)
		{
			m_instance = new FlurryAnalytics();
		}
		return m_instance;
	}

	public void LogEvent(string name)
	{
		LogEvent(name, new string[0], false);
	}

	/// <summary>
	/// timed is accepted and ignored: there is no timing here.
	/// </summary>
	public void LogEvent(string name, string[] parameters, bool timed)
	{
		string entry = name;
		foreach (string parameter in parameters)
		{
			entry += " " + parameter;
		}
		events.Add(entry);
		Debug.Log("Flurry: " + entry);
	}
}
