// OnePF replacement: stands in for OnePF's JSON class and hands the parsing to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace OnePF
{
	public class JSON
	{
		// Values: string, int, double, bool, JSON (objects), List<object> (arrays) or null.
		public Dictionary<string, object> fields = new Dictionary<string, object>();

		public JSON(string text) : this(JsonSerializer.Deserialize<JsonElement>(text))
		{
		}

		JSON(JsonElement element)
		{
			foreach (JsonProperty p in element.EnumerateObject())
				fields[p.Name] = Value(p.Value);
		}

		static object Value(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return new JSON(e);
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Value(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt32(out int i) ? i : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		// A missing key gives an empty array, 0, "" or false.
		public T[] ToArray<T>(string key)
		{
			if (!fields.TryGetValue(key, out object v) || !(v is List<object> list)) return new T[0];
			T[] array = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
				array[i] = list[i] is T t ? t : (T)Convert.ChangeType(list[i], typeof(T), CultureInfo.InvariantCulture);
			return array;
		}

		public int ToInt(string key) => fields.TryGetValue(key, out object v) ? Convert.ToInt32(v, CultureInfo.InvariantCulture) : 0;
		public string ToString(string key) => fields.TryGetValue(key, out object v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : "";
		public bool ToBoolean(string key) => fields.TryGetValue(key, out object v) && Convert.ToBoolean(v, CultureInfo.InvariantCulture);
	}
}
