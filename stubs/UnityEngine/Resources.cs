// Engine stand-in (not Unity): Resources.Load reads TextAssets from the Resources folder beside the program.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));

		// The file at path with any extension, as a TextAsset named after the file; null when none.
		public static Object Load(string path, Type type)
		{
			if (type != typeof(TextAsset) && type != typeof(Object)) return null;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(file) == name)
					return new TextAsset { name = name, text = File.ReadAllText(file, Encoding.UTF8) };
			return null;
		}
	}
}
