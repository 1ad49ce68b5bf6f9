// Stand-in for Unity's PlayerPrefs: the values are kept in PlayerPrefs.json beside the program, so
// that they last from one start to the next, as on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Values
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		static Values values = File.Exists(file) ? JsonSerializer.Deserialize<Values>(File.ReadAllText(file)) : new Values();

		public static int GetInt(string key) => values.Ints.TryGetValue(key, out var value) ? value : 0;

		public static string GetString(string key) => values.Strings.TryGetValue(key, out var value) ? value : "";

		public static void SetInt(string key, int value)
		{
			values.Ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			values.Strings[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			values = new Values();
			Save();
		}

		static void Save()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}
	}
}
