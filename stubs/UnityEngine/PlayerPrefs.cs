// Engine stand-in (not Unity): PlayerPrefs kept in memory and saved as JSON in persistentDataPath/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFile;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		// Loaded on first use and again whenever persistentDataPath points elsewhere.
		static Dictionary<string, object> Values
		{
			get
			{
				string file = FilePath;
				if (values != null && file == loadedFile) return values;
				loadedFile = file;
				values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (KeyValuePair<string, JsonElement> p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
						values[p.Key] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
							: p.Value.TryGetInt32(out int i) ? i : (object)p.Value.GetSingle();
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		// A whole float comes back from the file as an int, so ints are read as floats too.
		public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) ? (v is float f ? f : v is int i ? i : defaultValue) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
