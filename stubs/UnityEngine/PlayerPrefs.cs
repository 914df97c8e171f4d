// Stand-in for Unity 4's PlayerPrefs (UnityEngine.dll): strings and ints kept in a file, read on first use
// and written on each change. The file is $PLAYERPREFS, else PlayerPrefs.txt in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedPath;

		static string Path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; }
		}

		static Dictionary<string, object> Values()
		{
			if (values != null && loadedPath == Path)
				return values;
			loadedPath = Path;
			values = new Dictionary<string, object>();
			if (File.Exists(loadedPath))
				foreach (string[] entry in File.ReadAllLines(loadedPath).Select(l => l.Split('\t')).Where(e => e.Length == 3))
					values[Uri.UnescapeDataString(entry[1])] = entry[0] == "i" ? (object)int.Parse(entry[2]) : Uri.UnescapeDataString(entry[2]);
			return values;
		}

		static void Save(string key, object value)
		{
			Values()[key] = value;
			File.WriteAllLines(loadedPath, values.Select(e => (e.Value is int ? "i" : "s") + "\t"
				+ Uri.EscapeDataString(e.Key) + "\t" + Uri.EscapeDataString(e.Value.ToString())));
		}

		public static bool HasKey(string key)
		{
			return Values().ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values().TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Save(key, value);
		}

		public static string GetString(string key)
		{
			object value;
			return Values().TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value)
		{
			Save(key, value);
		}
	}
}
