using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Promo files live in a folder under persistentDataPath; the text of one is the banner's url.
/// </summary>
public class PromoController
{
	public const string Extension = ".promo";

	public static string FullPath
	{
		get { return Path.Combine(Application.persistentDataPath, "promo"); }
	}

	/// <summary>
	/// The first promo file makes the banner. No art exists here, so its texture is a blank
	/// placeholder.
	/// </summary>
	public static Banner Load()
	{
		string file = Directory.GetFiles(FullPath).First(x => x.EndsWith(Extension));
		return new Banner { texture = new Texture2D(400, 240), url = File.ReadAllText(file).Trim() };
	}
}
