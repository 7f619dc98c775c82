// Stand-in for the Unity engine's PlayerPrefs: integers kept in a text file, read on first use and
// written on Save (the host saves on quit).
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>
		/// The setting that names the file; by default playerprefs.txt in the working directory.
		/// </summary>
		public static string filePath = "playerprefs.txt";

		private static Dictionary<string, int> s_values;

		private static Dictionary<string, int> values
		{
			get
			{
				if (s_values == null)
				{
					s_values = new Dictionary<string, int>();
					if (File.Exists(filePath))
					{
						foreach (string line in File.ReadAllLines(filePath))
						{
							int separator = line.LastIndexOf('=');
							s_values[line.Substring(0, separator)] = int.Parse(line.Substring(separator + 1));
						}
					}
				}
				return s_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values)
			{
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(filePath, lines);
		}

		/// <summary>
		/// Forgets what was read, so the next use reads the file again (a new launch).
		/// </summary>
		public static void Reload()
		{
			s_values = null;
		}
	}
}
