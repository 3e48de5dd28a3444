// Stand-in for the localisation plug-in: a small working replacement. The texts ship with the game
// under src/Resources/Languages/, one file a language of KEY=text lines; the chosen language is
// kept in PlayerPrefs for the next start. See README.md.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum LanguageCode { EN, ZH_TW, ZH_CN }

public static class Language
{
	static readonly Dictionary<LanguageCode, Dictionary<string, string>> texts = new Dictionary<LanguageCode, Dictionary<string, string>>();

	static LanguageCode Current
	{
		get { return Enum.TryParse(PlayerPrefs.GetString("Language", "EN"), out LanguageCode code) ? code : LanguageCode.EN; }
	}

	// The text of the key in the current language, or the key itself when it has none.
	public static string Get(string key)
	{
		LanguageCode code = Current;
		if (!texts.TryGetValue(code, out var table))
		{
			texts[code] = table = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", code + ".txt")))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					table[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}
		return table.TryGetValue(key, out string text) ? text : key;
	}

	public static void SwitchLanguage(LanguageCode code)
	{
		PlayerPrefs.SetString("Language", code.ToString());
		PlayerPrefs.Save();
	}
}
