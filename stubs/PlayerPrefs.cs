// Stand-in for the Unity engine's PlayerPrefs (UnityEngine): ints and strings kept in a plain text file,
// one "key<TAB>value" a line, so progress lasts between runs. The file is named by the environment
// variable PLAYERPREFS_FILE (default: playerprefs.txt in the working directory).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		static string loadedFrom;

		static string FilePath {
			get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, string> Values ()
		{
			if (FilePath != loadedFrom) {
				loadedFrom = FilePath;
				values.Clear ();
				if (File.Exists (loadedFrom))
					foreach (string line in File.ReadAllLines (loadedFrom)) {
						int tab = line.IndexOf ('\t');
						if (tab > 0)
							values [line.Substring (0, tab)] = line.Substring (tab + 1);
					}
			}
			return values;
		}

		static void Set (string key, string value)
		{
			Values () [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add (pair.Key + "\t" + pair.Value);
			File.WriteAllLines (loadedFrom, lines);
		}

		public static bool HasKey (string key)
		{
			return Values ().ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			string value;
			int result;
			return Values ().TryGetValue (key, out value) && int.TryParse (value, out result) ? result : 0;
		}

		public static string GetString (string key)
		{
			string value;
			return Values ().TryGetValue (key, out value) ? value : "";
		}

		public static void SetInt (string key, int value)
		{
			Set (key, value.ToString ());
		}

		public static void SetString (string key, string value)
		{
			Set (key, value);
		}
	}
}
