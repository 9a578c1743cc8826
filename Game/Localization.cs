using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Text by key, read once from Resources "data/localization": one "key=value" per line, "\n" in a
/// value is a line break, lines without "=" are skipped. A missing key returns the key itself.
/// </summary>
public static class Localization
{
	static Dictionary<string, string> table;

	public static string Get(string key)
	{
		if (table == null)
			Load();

		string text;
		if (key != null && table.TryGetValue(key, out text))
			return text;
		return key;
	}

	static void Load()
	{
		table = new Dictionary<string, string>();
		TextAsset asset = Resources.Load("data/localization", typeof(TextAsset)) as TextAsset;
		if (asset == null)
			return;

		string[] lines = asset.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].TrimEnd('\r');
			int sep = line.IndexOf('=');
			if (sep <= 0)
				continue;
			table[line.Substring(0, sep).Trim()] = line.Substring(sep + 1).Replace("\\n", "\n");
		}
	}
}
