// NGUI replacement: small working stand-in written from its callers (not NGUI's code). Localization: "key = value" files from Resources/Localizations.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	public static string[] knownLanguages = { "English", "Русский" };

	static string mLanguage = "English";
	static bool mLoaded;
	static Dictionary<string, string> mValues = new Dictionary<string, string>();

	public static string language
	{
		get { return mLanguage; }
		// A language with no file changes nothing.
		set
		{
			TextAsset asset = Resources.Load("Localizations/" + value) as TextAsset;
			if (asset != null) Load(asset);
		}
	}

	public static void Load(TextAsset asset)
	{
		if (asset == null) return;
		mLanguage = asset.name;
		mLoaded = true;
		mValues.Clear();
		Parse(asset.text);
	}

	public static string Get(string key)
	{
		if (!mLoaded) language = mLanguage;
		string value;
		return key != null && mValues.TryGetValue(key, out value) ? value : key;
	}

	static void Parse(string text)
	{
		foreach (string line in (text ?? "").Split('\n'))
		{
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			mValues[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
		}
	}
}
