// Engine stand-in (not Unity): Application with a settable data folder; URLs and scene loads are only logged and remembered.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string dataPath;
		public static string lastOpenedURL;
		public static string loadedLevelName;

		public static string persistentDataPath
		{
			get
			{
				string path = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "slot-screen");
				Directory.CreateDirectory(path);
				return path;
			}
			set => dataPath = value;
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("open url " + url);
		}

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("load scene " + name);
		}
	}
}
