using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// English texts from the strings table Resources/Localization.txt, one key=text a line.
/// </summary>
public static class Localization
{
	static Dictionary<string, string> texts;

	/// <summary>
	/// An unknown key comes back as itself.
	/// </summary>
	public static string getText (string key)
	{
		if (texts == null)
			texts = Resources.Load<TextAsset> ("Localization").text.Split ('\n').Where (l => l.Contains ('=')).ToDictionary (l => l.Split ('=') [0], l => l.Split ('=') [1].Trim ());
		string text;
		return texts.TryGetValue (key, out text) ? text : key;
	}
}
